/*
 * Native record of 24 bytes: two integers at offsets 0 and 4, the double at 8 with no padding,
 * then two integers at 16 and 20.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SSolProfileExt
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ModNo;
        [MarshalAs(UnmanagedType.I4)]
        public int RecNo;
        [MarshalAs(UnmanagedType.R8)]
        public double SpGttAm;
        [MarshalAs(UnmanagedType.I4)]
        public int SPStat;
        [MarshalAs(UnmanagedType.I4)]
        public int SPEndDt;
    }
}
