/*
 * Sequentially laid-out status record of integers, one double and two short strings, passed to
 * native code; with alignment padding it takes 56 bytes.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SStatus
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecMod;
        [MarshalAs(UnmanagedType.I4)]
        public int StatCd;
        [MarshalAs(UnmanagedType.I4)]
        public int StatCyc;
        [MarshalAs(UnmanagedType.I4)]
        public int StatDt;
        [MarshalAs(UnmanagedType.R8)]
        public double StatAmt;
        [MarshalAs(UnmanagedType.I4)]
        public int CycDel;
        [MarshalAs(UnmanagedType.I4)]
        public int Nxnotno;
        [MarshalAs(UnmanagedType.I4)]
        public int BalCycd;
        /// <summary>
        /// Five inline ANSI bytes each, so Dpscd and Tmiacd hold at most four characters plus the
        /// terminator; after them Counter is padded from offset 46 to 48.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string Dpscd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string Tmiacd;
        [MarshalAs(UnmanagedType.I4)]
        public int Counter;
    }
}
