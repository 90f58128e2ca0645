/*
 * Native record of 340 bytes whose text fields are fixed inline ANSI buffers, so Tin keeps at most
 * 24 characters and Value at most 299, and ValCd is padded to offset 32.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STinVal
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string Tin;
        [MarshalAs(UnmanagedType.I4)]
        public int ValCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string Value;
        [MarshalAs(UnmanagedType.I4)]
        public int Year;
    }
}
