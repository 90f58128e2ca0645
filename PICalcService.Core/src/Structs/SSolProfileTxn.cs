/*
 * Native record of 32 bytes in declared field order.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SSolProfileTxn
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ModNo;
        [MarshalAs(UnmanagedType.I4)]
        public int TxnNo;
        [MarshalAs(UnmanagedType.I4)]
        public int ProfileTxnNo;
        /// <summary>
        /// Three integers end at offset 12, so default 8-byte alignment adds 4 padding bytes and
        /// this double starts at offset 16.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ProfileAMT;
        [MarshalAs(UnmanagedType.I4)]
        public int ProfileSuspDT;
        [MarshalAs(UnmanagedType.I4)]
        public int ProfileAdjDT;
    }
}
