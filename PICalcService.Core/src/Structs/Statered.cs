/*
 * Native record of 40 bytes; StateCd keeps up to five characters and PrsecCd up to four.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct Statered
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecMod;
        [MarshalAs(UnmanagedType.I4)]
        public int RecTran;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string StateCd;
        /// <summary>
        /// StateCd ends at offset 14, so 2 padding bytes align CrAmt to 16.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CrAmt;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string PrsecCd;
        [MarshalAs(UnmanagedType.I4)]
        public int Counter;
    }
}
