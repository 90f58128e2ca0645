/*
 * Native-interop record mixing 4-byte I4 ints and 8-byte R8 doubles. As a C# struct it defaults to
 * sequential layout, so fields cross into native memory in the order written. Adding, removing or
 * reordering a field changes what the native side reads.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SAccCalc
    {
        [MarshalAs(UnmanagedType.I4)] public int PenNo;
        [MarshalAs(UnmanagedType.I4)] public int CalcNo;
        [MarshalAs(UnmanagedType.I4)] public int AutoCom;
        [MarshalAs(UnmanagedType.I4)] public int On;
        [MarshalAs(UnmanagedType.R8)] public double PenRate;
        [MarshalAs(UnmanagedType.I4)] public int PnAssDt;
        [MarshalAs(UnmanagedType.I4)] public int OvrAdj;
        [MarshalAs(UnmanagedType.R8)] public double OAdjAmt;
        [MarshalAs(UnmanagedType.I4)] public int OAdjDt;
        [MarshalAs(UnmanagedType.I4)] public int IntCmDt;
        [MarshalAs(UnmanagedType.I4)] public int OvrTax;
        [MarshalAs(UnmanagedType.R8)] public double OTaxAmt;
    }
}
