/*
 * Native record of 612 bytes: three integers, then two 300-byte inline ANSI buffers, so Value and
 * OrigVal each carry at most 299 characters.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranVal
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecMod;
        [MarshalAs(UnmanagedType.I4)]
        public int RecTran;
        [MarshalAs(UnmanagedType.I4)]
        public int ValCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string Value;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string OrigVal;
    }
}
