/*
 * Marshals a short record of ints and one inline ANSI string in declaration order.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SModuleSummary
    {
        [MarshalAs(UnmanagedType.I4)] public int ModNo;
        [MarshalAs(UnmanagedType.I4)] public int TaxType;
        [MarshalAs(UnmanagedType.I4)] public int TaxYear;
        [MarshalAs(UnmanagedType.I4)] public int TaxMonth;
        [MarshalAs(UnmanagedType.I4)] public int ModStatus;
        [MarshalAs(UnmanagedType.I4)] public int JurCd;
        /// <summary>
        /// A 21-byte buffer at offset 24 for up to 20 characters and a null, after which IntNo is
        /// padded to 48.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)] public string IdNo;
        [MarshalAs(UnmanagedType.I4)] public int IntNo;
        [MarshalAs(UnmanagedType.I4)] public int TcList;
    }
}
