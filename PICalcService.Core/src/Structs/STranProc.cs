/*
 * Eleven 4-byte integers in declared order make a 44-byte native record with no padding, so each
 * field's offset is four times its position.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranProc
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Code;

        /// <summary>
        /// Every field, EffDate included, crosses as a plain 32-bit integer, so any date or code
        /// encoding is left to the native side.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int EffDate;
        [MarshalAs(UnmanagedType.I4)]
        public int Interest;
        [MarshalAs(UnmanagedType.I4)]
        public int OverStat;
        [MarshalAs(UnmanagedType.I4)]
        public int OverBase;
        [MarshalAs(UnmanagedType.I4)]
        public int UndStat;
        [MarshalAs(UnmanagedType.I4)]
        public int UndBase;
        [MarshalAs(UnmanagedType.I4)]
        public int IrsAsses;
        [MarshalAs(UnmanagedType.I4)]
        public int IrsABase;
        [MarshalAs(UnmanagedType.I4)]
        public int IrsRef;
        [MarshalAs(UnmanagedType.I4)]
        public int IrsRBase;
    }
}
