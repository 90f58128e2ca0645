using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Payment Earned Income Credit Record 
    /// (Penalty Code 16) - Format 9.7
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 12)]
    public struct SFTPCalc
    {
        /// <summary>
        /// Penalty Code
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenNo;

        /// <summary>
        /// Computation Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// Auto-Compute Justification Code
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AutoCom;

        /// <summary>
        /// Override EIC
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 On;

        /// <summary>
        /// EIC Agreement (0=No/1=On 12-99/1 to 11-12/2=After)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 InsAgre;

        /// <summary>
        /// EIC Agreement Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 InsStDt;

        /// <summary>
        /// EIC Agreement Ending Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 InsEdDt;

        /// <summary>
        /// Fraud/Civil Fraud Penalty Cease (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Fraud;

        /// <summary>
        /// Include Returns to Compute Due Date (0=No/1=Yes/2=BMF3)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 IncRet;

        /// <summary>
        /// Override the Assessed Amount & Date (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 OvrAss;

        /// <summary>
        /// Overridden Assessed Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OAssAmt;

        /// <summary>
        /// Overridden Asssessed Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 OAssDt;

        /// <summary>
        /// (0=Electronic Fund Transfer) (OBSOLETE)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Bankagr;
    }
}
