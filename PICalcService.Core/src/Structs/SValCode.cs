/*
 * A code and a 64-byte inline description holding up to 63 characters; 68 bytes natively.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SValCode
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ValCD;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string ValDesc;
    }
}
