/*
 * Six fields are marshalled to native code in declaration order: ints as 4-byte I4 and Amt as an
 * 8-byte R8 double. Reordering fields changes the native layout.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SAccAdjTAxItc
    {
        [MarshalAs(UnmanagedType.I4)] public int Type;
        [MarshalAs(UnmanagedType.I4)] public int PenCode;
        [MarshalAs(UnmanagedType.I4)] public int CalcNo;
        [MarshalAs(UnmanagedType.I4)] public int TxnNo;
        [MarshalAs(UnmanagedType.I4)] public int Date;
        [MarshalAs(UnmanagedType.R8)] public double Amt;
    }
}
