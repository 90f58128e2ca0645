/*
 * Marshals two ints and a double in declaration order, with RateUnder at offset 8, giving 16
 * bytes.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SRateUnder
    {
        [MarshalAs(UnmanagedType.I4)] public int    BeginDate;
        [MarshalAs(UnmanagedType.I4)] public int    EndDate;
        [MarshalAs(UnmanagedType.R8)] public double RateUnder;
    }
}
