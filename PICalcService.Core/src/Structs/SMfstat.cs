/*
 * Defines a fixed-layout record for unmanaged marshaling, mixing integer codes and dates with one
 * amount and three fixed-width ANSI text fields.
 */
using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Pack = 1 removes padding between fields, so the double starts at byte 16, directly after the
    /// four integers.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 81, Pack = 1)]
    public struct SMfstat
    {
        [MarshalAs(UnmanagedType.I4)]
        public Int32 RecMod;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MfstCd;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MfstCyc;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MfstDt;
        [MarshalAs(UnmanagedType.R8)]
        public double MfstAmt;
        /// <summary>
        /// ByValTStr stores text inline in a six-byte ANSI buffer that includes the terminating
        /// null, so at most five characters are kept.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public String MfstInd;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MfselCd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public String MfstaCd;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MfextDt;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Counter;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public String Mfother;
    };
}
