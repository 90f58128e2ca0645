/*
 * Six 4-byte integers form a 24-byte native record.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranCode
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Code;
        [MarshalAs(UnmanagedType.I4)]
        public int DbcrSign;
        [MarshalAs(UnmanagedType.I4)]
        public int TranType;
        [MarshalAs(UnmanagedType.I4)]
        public int SuspCode;
        /// <summary>
        /// An integer here, while STranCodeINCalc carries ProgCode as a two-byte string, so the two
        /// records have different layouts.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ProgCode;
        [MarshalAs(UnmanagedType.I4)]
        public int GattWd;
    }
}
