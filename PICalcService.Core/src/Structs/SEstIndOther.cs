using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Pack = 1 places the four Int32 fields at offsets 0, 4, 8 and 12 and the double Amt at offset
    /// 16 with no alignment gap, so the fields fill 24 bytes. Size = 27 pads the record to 27
    /// bytes, matching SEstCorpOther. Reordering fields or changing a MarshalAs type moves every
    /// later offset the native engine reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 27)]
    public struct SEstIndOther
    {
        /// <summary>
        /// Exception Interest Type
        /// 1 = Assessment Statute-Barring Exception for 75% Penalty
        /// 2 = Personal Bankruptcy Exception for 75% Penalty
        /// 3 = Business Bankruptcy Exception for 75% Penalty
        /// 4 = Tax Not Subject to Fraud Penalty Exception for 75% Penalty or S-Corp Fraud Penalty
        /// 5 = Assessment Statute-Barring Exception for 50% Penalty
        /// 6 = Assessment Statute-Barring Exception for Other Penalty
        /// 7 = Personal Bankruptcy Exception for Other Penalty
        /// 8 = Business Bankruptcy Exception for Other Penalty
        /// 9 = Tax Not Subject to Fraud Penalty Exception for Other Penalty
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Selected Quarter 
        /// 1 = January-March
        /// 2 = April-June
        /// 3 = July-September
        /// (N/A for New Year's Penalty)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Qtr;

        /// <summary>
        /// Transaction Number
        /// 14 = Install Pmt
        /// 17 = Estimated Pmt
        /// 20 = Install Pmt for S-Corp
        /// 23 = Estimated Pmt for S-Corp
        /// 51 = Forgiven Earned Income Credit
        /// 52 = Forgiven Goods and Services Tax Credit
        /// 53 = Forgiven Fuel Credit
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 TxnNo;

        /// <summary>
        /// Exception Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Date;

        /// <summary>
        /// Exception Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amt;
    }
}
