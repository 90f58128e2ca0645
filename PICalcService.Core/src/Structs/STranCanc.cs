/*
 * Three integers make a 12-byte native record; field order must match the native side.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranCanc
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Code;
        [MarshalAs(UnmanagedType.I4)]
        public int RevCode;
        [MarshalAs(UnmanagedType.I4)]
        public int MultiFlg;
    }
}
