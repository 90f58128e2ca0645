/*
 * Marshals a record that interleaves ints, one double and small inline ANSI string buffers, in
 * declaration order, for unmanaged interop.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SNotice
    {
        [MarshalAs(UnmanagedType.I4)] public int    RecMod;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]  public string NotType;
        [MarshalAs(UnmanagedType.I4)] public int    NotAoCd;
        [MarshalAs(UnmanagedType.I4)] public int    NotCyc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]  public string NotScCd;
        /// <summary>
        /// NotScCd ends at offset 25, so seven padding bytes put this double at 32. The struct
        /// marshals to 80 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double NotAmt;
        [MarshalAs(UnmanagedType.I4)] public int    NotSpCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]  public string StdasCd;
        [MarshalAs(UnmanagedType.I4)] public int    DckrCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)] public string UnallCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]  public string NonfiCd;
        [MarshalAs(UnmanagedType.I4)] public int    Counter;
    }
}
