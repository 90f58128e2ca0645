using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Date Addition Notice Record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SFTDNotice
    {
        /// <summary>
        /// Penalty Code:
        ///  4 = 75% Fraudulent Penalty
        ///  5 = Other Penalty
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.-- match with "Liabilities", etc
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// Date of Notice (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 NoticeDate;

        /// <summary>
        /// Amount of Notice.
        /// This value is derived and is not user selectable.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double NoticeAmt;

        /// <summary>
        /// Is this a "Forgiven Fuel" immediate payment? (0=No/1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ImmPay;
    }
}
