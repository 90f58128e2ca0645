using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format - Format 9.5
    /// Time to Payment Estimated Tax Notice Record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 28)]
    public struct SFTPNotice
    {
        /// <summary>
        /// Penalty Code
        ///    3=Penalty Code
        ///    5=Immediate Penalty
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.-- match with Liabilities
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// Assessment Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AssDate;

        /// <summary>
        /// Notice of Levy issued (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Levy;

        /// <summary>
        /// Notice Issued while in Jeopardy (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Jprdy;

        /// <summary>
        /// Penalty Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PenAmt;
    }
}
