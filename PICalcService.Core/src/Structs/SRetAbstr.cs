/*
 * Marshals ints and one double in declaration order. The four leading ints put IrsAmt at 16, and
 * the trailing Counter is padded out to a 32-byte struct for 8-byte alignment.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SRetAbstr
    {
        [MarshalAs(UnmanagedType.I4)] public int    RecMod;
        [MarshalAs(UnmanagedType.I4)] public int    RecTran;
        [MarshalAs(UnmanagedType.I4)] public int    IrsNum;
        [MarshalAs(UnmanagedType.I4)] public int    NumLoc;
        [MarshalAs(UnmanagedType.R8)] public double IrsAmt;
        [MarshalAs(UnmanagedType.I4)] public int    Counter;
    }
}
