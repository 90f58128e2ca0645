/*
 * Marshals two ints followed by a 25-byte inline ANSI buffer that holds up to 24 characters, in
 * declaration order.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SPDecRate
    {
        [MarshalAs(UnmanagedType.I4)]              public int    JurCd;
        [MarshalAs(UnmanagedType.I4)]              public int    IntNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)] public string SpecCds;
    }
}
