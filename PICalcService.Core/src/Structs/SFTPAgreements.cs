using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Payment Multiple Payment Agreement (Type 26) Filing Dates Record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 24)]
    public struct SFTPAgreements
    {
        /// <summary>
        /// Record Type:
        /// 21=Additional Assessment (6651a)
        /// 25=Tax Return (6651)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Penalty Code:
        ///  2=Penalty Code
        ///  3=Penalty Code
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.-- match with Liabilities/Additional Assmt
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// Installment Agreement Effective Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Start;

        /// <summary>
        /// Installment Agreement Termination Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 End;
    }
}
