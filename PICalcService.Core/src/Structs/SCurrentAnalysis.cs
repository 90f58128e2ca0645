/*
 * Native-interop pair of a 20-slot inline text buffer followed by a 4-byte int.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SCurrentAnalysis
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string Identifier;
        [MarshalAs(UnmanagedType.I4)] public int ModNo;
    }
}
