using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// holds statutory interest rates for certain "older" dates and other
    /// static information on a "by-jurisdiction" basis.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SDecRate
    {
        /// <summary>
        /// the jurisdiction the table is for.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 JurCd;

        /// <summary>
        /// +-Inetrest Type (24=3 Par 4)
        ///     (1)  U - Underpayment
        ///     (2)  L - Mandatory LCU/GATT Interest
        ///     (3)  O - Overpayment
        ///     (4)  G - GATT Overpayment
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 IntNo;

        /// <summary>
        /// annual interest rates, statutory, or specific.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25 /*3 * 8 + 1*/)]
        public String SpecCds;

        /// <summary>
        /// Display heading for LCU/GATT type (or for generic interest type)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public String HdrLCU;

        /// <summary>
        /// Display heading for the GATT type; Not Used if only Generic Int Type
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public String HdrGATT;
    }
}
