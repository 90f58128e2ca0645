/*
 * Seven 4-byte integers in declared order form a 28-byte native record; since the layout is
 * sequential, reordering or inserting a field shifts every later offset the native side reads.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SRunSet
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RunSet;
        [MarshalAs(UnmanagedType.I4)]
        public int RunTodate;
        [MarshalAs(UnmanagedType.I4)]
        public int CompMeth;
        [MarshalAs(UnmanagedType.I4)]
        public int RunMeth;
        [MarshalAs(UnmanagedType.I4)]
        public int CompType;
        [MarshalAs(UnmanagedType.I4)]
        public int CTag;
        [MarshalAs(UnmanagedType.I4)]
        public int TestDate;
    }
}
