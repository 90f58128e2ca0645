using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Structure definition for EPMF IC3P49A from DOCUMENT ID: E-120/54165AR-50-610
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 304)]
    public struct SModVal
    {
        /// <summary>
        /// 2=Quarter Given
        /// 3=Return within 60 days of due date
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 RecMod;

        /// <summary>
        /// IRSCALC data item identifier
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ValCd;

        /// <summary>
        /// Valid entries follow the EPMF Naming Standards
        /// e-000\5416ar-01-345, Appendix B
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public String Value;
    }
}
