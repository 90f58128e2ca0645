/*
 * Marshals six 4-byte ints in declaration order into a 24-byte record with no padding, so each
 * field's offset is four times its position.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SPenMain
    {
        [MarshalAs(UnmanagedType.I4)] public int PenCode;
        [MarshalAs(UnmanagedType.I4)] public int CalcNo;
        [MarshalAs(UnmanagedType.I4)] public int DueDate;
        [MarshalAs(UnmanagedType.I4)] public int ThruDate;
        [MarshalAs(UnmanagedType.I4)] public int ExtDueDate;
        [MarshalAs(UnmanagedType.I4)] public int RetRecDate;
    }
}
