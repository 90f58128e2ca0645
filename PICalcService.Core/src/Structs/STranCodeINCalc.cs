/*
 * Transaction-code record with inline ANSI text, 92 bytes natively: Desc keeps at most 49
 * characters and UsedFor at most 13.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranCodeINCalc
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string Desc;
        [MarshalAs(UnmanagedType.I4)]
        public int DbcrSign;
        [MarshalAs(UnmanagedType.I4)]
        public int TranType;
        [MarshalAs(UnmanagedType.I4)]
        public int SuspCode;
        /// <summary>
        /// One character and its terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string ProgCode;
        /// <summary>
        /// ProgCode ends at offset 70, so GattWd is padded to offset 72; UsedFor then fills 76 to
        /// 89 and the size rounds up to 92.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int GattWd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string UsedFor;
    }
}
