/*
 * Lays out a fixed record of ints and doubles that is marshaled in declaration order for unmanaged
 * interop. Single ints often sit between doubles, so the marshaler pads four bytes before several
 * doubles to keep them 8-byte aligned. The struct totals 256 bytes, and moving or retyping a field
 * shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SPEstCorpCalc
    {
        [MarshalAs(UnmanagedType.I4)] public int    PenCode;
        [MarshalAs(UnmanagedType.I4)] public int    AssDate;
        [MarshalAs(UnmanagedType.I4)] public int    AutoComp;
        /// <summary>
        /// AutoComp ends at offset 12, so four padding bytes place CurrTax at 16. LrgCorp, OvrFuel,
        /// ExcNo and OverCe each add the same padding before the next double.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double CurrTax;
        [MarshalAs(UnmanagedType.I4)] public int    LrgCorp;
        [MarshalAs(UnmanagedType.R8)] public double PhcTax;
        [MarshalAs(UnmanagedType.I4)] public int    OvrFuel;
        [MarshalAs(UnmanagedType.R8)] public double OfFuelAm;
        [MarshalAs(UnmanagedType.R8)] public double OthCred;
        [MarshalAs(UnmanagedType.R8)] public double PYrTax;
        [MarshalAs(UnmanagedType.I4)] public int    ExcNo;
        /// <summary>
        /// The numbered sets run 1 to 4 and then 6, with no 5, here and in OpyAmt, WithOvr and
        /// PerDt. ExcAmt6 and OpyAmt6 are declared after the WithOvr set, not beside their 1 to 4
        /// entries.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double ExcAmt1;
        [MarshalAs(UnmanagedType.R8)] public double ExcAmt2;
        [MarshalAs(UnmanagedType.R8)] public double ExcAmt3;
        [MarshalAs(UnmanagedType.R8)] public double ExcAmt4;
        [MarshalAs(UnmanagedType.R8)] public double OpyAmt1;
        [MarshalAs(UnmanagedType.R8)] public double OpyAmt2;
        [MarshalAs(UnmanagedType.R8)] public double OpyAmt3;
        [MarshalAs(UnmanagedType.R8)] public double OpyAmt4;
        [MarshalAs(UnmanagedType.I4)] public int    OverCe;
        [MarshalAs(UnmanagedType.R8)] public double CeAmt;
        [MarshalAs(UnmanagedType.I4)] public int    ExcptTbl;
        [MarshalAs(UnmanagedType.I4)] public int    WithTbl;
        [MarshalAs(UnmanagedType.R8)] public double WithOvr1;
        [MarshalAs(UnmanagedType.R8)] public double WithOvr2;
        [MarshalAs(UnmanagedType.R8)] public double WithOvr3;
        [MarshalAs(UnmanagedType.R8)] public double WithOvr4;
        [MarshalAs(UnmanagedType.R8)] public double WithOvr6;
        [MarshalAs(UnmanagedType.R8)] public double ExcAmt6;
        [MarshalAs(UnmanagedType.R8)] public double OpyAmt6;
        [MarshalAs(UnmanagedType.I4)] public int    MonPer;
        [MarshalAs(UnmanagedType.I4)] public int    Per1Dt;
        [MarshalAs(UnmanagedType.I4)] public int    Per2Dt;
        [MarshalAs(UnmanagedType.I4)] public int    Per3Dt;
        [MarshalAs(UnmanagedType.I4)] public int    Per4Dt;
        [MarshalAs(UnmanagedType.I4)] public int    Per6Dt;
        [MarshalAs(UnmanagedType.I4)] public int    PerendDate;
        [MarshalAs(UnmanagedType.I4)] public int    AssBill;
    }
}
