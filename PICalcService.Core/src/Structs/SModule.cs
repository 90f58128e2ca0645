/*
 * Defines a flat record whose fields are marshaled in declaration order, as 4-byte ints, 8-byte
 * doubles and one fixed 25-byte ANSI buffer, so its bytes line up with a matching unmanaged
 * structure. Reordering, adding or retyping any field shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SModule
    {
        [MarshalAs(UnmanagedType.I4)] public int   RecMod;
        [MarshalAs(UnmanagedType.I4)] public int   IdNo;
        [MarshalAs(UnmanagedType.I4)] public int   TaxType;
        [MarshalAs(UnmanagedType.I4)] public int   TaxYear;
        [MarshalAs(UnmanagedType.I4)] public int   TaxMonth;
        [MarshalAs(UnmanagedType.I4)] public int   ModStatus;
        [MarshalAs(UnmanagedType.I4)] public int   GattNon;
        [MarshalAs(UnmanagedType.I4)] public int   GattDate;
        /// <summary>
        /// The eight ints before this field fill offsets 0 to 32, so GattAmt lands at 32 with no
        /// padding.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double GattAmt;
        [MarshalAs(UnmanagedType.I4)] public int   HotInt;
        [MarshalAs(UnmanagedType.I4)] public int   Hotdate;
        /// <summary>
        /// HotAmt sits at 48, already 8-byte aligned after the two ints at 40 and 44.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double HotAmt;
        [MarshalAs(UnmanagedType.I4)] public int   ReturnDue;
        [MarshalAs(UnmanagedType.I4)] public int   RetFiled;
        [MarshalAs(UnmanagedType.I4)] public int   DnetOver;
        [MarshalAs(UnmanagedType.I4)] public int   DnetUnder;
        [MarshalAs(UnmanagedType.I4)] public int   DnetSusp;
        [MarshalAs(UnmanagedType.I4)] public int   ViewSel;
        [MarshalAs(UnmanagedType.I4)] public int   ViewStatCd;
        [MarshalAs(UnmanagedType.I4)] public int   MstrclNo;
        [MarshalAs(UnmanagedType.I4)] public int   ModStat2;
        [MarshalAs(UnmanagedType.I4)] public int   DnetOver2;
        [MarshalAs(UnmanagedType.I4)] public int   DnetUnder2;
        [MarshalAs(UnmanagedType.I4)] public int   DnetSusp2;
        [MarshalAs(UnmanagedType.I4)] public int   Juris;
        [MarshalAs(UnmanagedType.I4)] public int   CopyNo;
        [MarshalAs(UnmanagedType.I4)] public int   OtherDate;
        [MarshalAs(UnmanagedType.I4)] public int   DataSrc;
        /// <summary>
        /// An inline 25-byte buffer at offset 120 that holds at most 24 characters plus a null
        /// terminator. It ends at 145, so IdNumCode is padded to 148 and the whole struct marshals
        /// to 160 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)] public string ModDesc;
        [MarshalAs(UnmanagedType.I4)] public int   IdNumCode;
        [MarshalAs(UnmanagedType.I4)] public int   Tmp;
    }
}
