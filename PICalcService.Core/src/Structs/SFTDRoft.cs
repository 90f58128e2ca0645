using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Date Additions Files Input Records
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 44)]
    public struct SFTDRoft
    {
        /// <summary>
        /// Penalty Code:
        ///  4 = 75% Fraudulent Penalty
        ///  5=Other Penalty.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.-- match with "Liabilities", "Designated", "Makeup Updates"
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// Period Ending Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Perend;

        /// <summary>
        /// Amount Due.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amt;

        /// <summary>
        /// SOL Due Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Due;

        /// <summary>
        /// Liability Type (19=EST.TAX//21=DEPOSITS//24=W/H).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Additional Tax Payment Liability Amount. 
        /// This is entered for the record set that reflect the circumstances after certain tx payment;
        /// This value is derived and is not user selectable.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Liableft;
    }
}
