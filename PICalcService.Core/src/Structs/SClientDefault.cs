/*
 * Native-interop record made of two fixed-length text buffers followed by eleven 4-byte int
 * settings, laid out sequentially in declaration order.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct SClientDefault
    {
        /// <summary>
        /// ByValTStr embeds a fixed buffer whose size includes the null terminator. A 25-character
        /// Identifier therefore reaches native code as its first 19 characters, and JurCd likewise
        /// keeps at most 3.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string Identifier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string JurCd;
        [MarshalAs(UnmanagedType.I4)] public int ModNo;
        [MarshalAs(UnmanagedType.I4)] public int ViewAll;
        [MarshalAs(UnmanagedType.I4)] public int TxnShow;
        [MarshalAs(UnmanagedType.I4)] public int TxnSort;
        [MarshalAs(UnmanagedType.I4)] public int NettingOn;
        [MarshalAs(UnmanagedType.I4)] public int RMMulti;
        [MarshalAs(UnmanagedType.I4)] public int RMSingle;
        [MarshalAs(UnmanagedType.I4)] public int DOriginal;
        [MarshalAs(UnmanagedType.I4)] public int AccessCnt;
        [MarshalAs(UnmanagedType.I4)] public int DRunMulti;
        [MarshalAs(UnmanagedType.I4)] public int DRunSingle;
    }
}
