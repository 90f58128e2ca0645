/*
 * Marshals four ints and a trailing double in declaration order. The ints fill 16 bytes, so Amt
 * lands at 16 without padding and the struct is 24 bytes.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SPEstCorpOther
    {
        [MarshalAs(UnmanagedType.I4)] public int    Type;
        [MarshalAs(UnmanagedType.I4)] public int    Qtr;
        [MarshalAs(UnmanagedType.I4)] public int    TxnNo;
        [MarshalAs(UnmanagedType.I4)] public int    Date;
        [MarshalAs(UnmanagedType.R8)] public double Amt;
    }
}
