/*
 * Three 4-byte integers in declared order, a 12-byte record exchanged with native code.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STaxType
    {
        [MarshalAs(UnmanagedType.I4)]
        public int TaxType;
        [MarshalAs(UnmanagedType.I4)]
        public int DueDay;
        [MarshalAs(UnmanagedType.I4)]
        public int DueMonth;
    }
}
