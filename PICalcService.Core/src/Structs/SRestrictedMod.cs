/*
 * Marshals two mirrored groups, suffixed 1 and 2, each a 21-byte ANSI buffer and four ints,
 * between a leading int and a trailing int, in declaration order.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SRestrictedMod
    {
        [MarshalAs(UnmanagedType.I4)] public int    GroupNo;
        /// <summary>
        /// Tin1 spans offsets 4 to 25, so Type1 is padded to 28. Tin2 starts at 44, and the struct
        /// is 88 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)] public string Tin1;
        [MarshalAs(UnmanagedType.I4)] public int    Type1;
        [MarshalAs(UnmanagedType.I4)] public int    StartPer1;
        [MarshalAs(UnmanagedType.I4)] public int    EndPer1;
        [MarshalAs(UnmanagedType.I4)] public int    Status1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)] public string Tin2;
        [MarshalAs(UnmanagedType.I4)] public int    Type2;
        [MarshalAs(UnmanagedType.I4)] public int    StartPer2;
        [MarshalAs(UnmanagedType.I4)] public int    EndPer2;
        [MarshalAs(UnmanagedType.I4)] public int    Status2;
        [MarshalAs(UnmanagedType.I4)] public int    JurCD;
    }
}
