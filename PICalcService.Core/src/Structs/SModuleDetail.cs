/*
 * Marshals a fixed-layout record of ints and doubles in declaration order for exchange with
 * unmanaged code, so field order and types fix every byte offset.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SModuleDetail
    {
        [MarshalAs(UnmanagedType.I4)] public int   ModNo;
        [MarshalAs(UnmanagedType.I4)] public int   GattOn;
        [MarshalAs(UnmanagedType.I4)] public int   GattDt;
        /// <summary>
        /// Three ints end at offset 12, so four bytes of padding put this double at 16. The struct
        /// marshals to 72 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double GattAmount;
        [MarshalAs(UnmanagedType.I4)] public int   HotOn;
        [MarshalAs(UnmanagedType.I4)] public int   HotDt;
        [MarshalAs(UnmanagedType.R8)] public double HotAmount;
        [MarshalAs(UnmanagedType.I4)] public int   GattMeth;
        [MarshalAs(UnmanagedType.I4)] public int   HotMeth;
        [MarshalAs(UnmanagedType.I4)] public int   ResetHot;
        [MarshalAs(UnmanagedType.I4)] public int   Hot2Dt;
        [MarshalAs(UnmanagedType.I4)] public int   NetOverDt;
        [MarshalAs(UnmanagedType.I4)] public int   NetUnderDt;
        [MarshalAs(UnmanagedType.I4)] public int   DNetSu;
        [MarshalAs(UnmanagedType.I4)] public int   OtherDt;
    }
}
