/*
 * Marshals seven 4-byte ints in declaration order into a 28-byte record with no padding, so each
 * field's offset is four times its zero-based position.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SRunMethod
    {
        [MarshalAs(UnmanagedType.I4)] public int TableID;
        [MarshalAs(UnmanagedType.I4)] public int CompMeth;
        [MarshalAs(UnmanagedType.I4)] public int CompType;
        [MarshalAs(UnmanagedType.I4)] public int Order;
        [MarshalAs(UnmanagedType.I4)] public int Bucket;
        [MarshalAs(UnmanagedType.I4)] public int Excess;
        [MarshalAs(UnmanagedType.I4)] public int SubBucket;
    }
}
