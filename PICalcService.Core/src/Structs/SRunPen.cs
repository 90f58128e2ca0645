/*
 * Two 4-byte integers in declared order, an 8-byte record for native calls.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SRunPen
    {
        [MarshalAs(UnmanagedType.I4)]
        public int PenNo;
        [MarshalAs(UnmanagedType.I4)]
        public int CallCode;
    }
}
