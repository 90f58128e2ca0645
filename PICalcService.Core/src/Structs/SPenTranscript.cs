/*
 * Lays out one record of ints, doubles and inline ANSI string buffers of up to 251 bytes,
 * marshaled in declaration order for unmanaged interop. The record totals 680 bytes, and resizing
 * any buffer moves every later field.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SPenTranscript
    {
        [MarshalAs(UnmanagedType.I4)] public int    PenCode;
        [MarshalAs(UnmanagedType.I4)] public int    PNum;
        [MarshalAs(UnmanagedType.I4)] public int    iAdj;
        [MarshalAs(UnmanagedType.I4)] public int    ModNo;
        [MarshalAs(UnmanagedType.I4)] public int    RecNo;
        [MarshalAs(UnmanagedType.I4)] public int    IDNo;
        [MarshalAs(UnmanagedType.I4)] public int    TCCD;
        [MarshalAs(UnmanagedType.I4)] public int    TxnDT;
        [MarshalAs(UnmanagedType.R8)] public double TxnAmt;
        [MarshalAs(UnmanagedType.I4)] public int    AdjDT;
        [MarshalAs(UnmanagedType.I4)] public int    SuspDT;
        [MarshalAs(UnmanagedType.I4)] public int    TxnType;
        [MarshalAs(UnmanagedType.I4)] public int    Exclude;
        [MarshalAs(UnmanagedType.I4)] public int    ExcCD;
        [MarshalAs(UnmanagedType.I4)] public int    GATTRed;
        [MarshalAs(UnmanagedType.I4)] public int    SuspCD;
        /// <summary>
        /// The seven ints after TxnAmt end at offset 68, where this 251-byte buffer starts.
        /// AbbrComm follows at 319, and AddedTxn is padded to 348.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)] public string TxnComm;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]  public string AbbrComm;
        [MarshalAs(UnmanagedType.I4)] public int    AddedTxn;
        [MarshalAs(UnmanagedType.I4)] public int    CancelTxn;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]  public string XrefTIN;
        [MarshalAs(UnmanagedType.I4)] public int    XrefPeriod;
        [MarshalAs(UnmanagedType.I4)] public int    XrefTaxType;
        [MarshalAs(UnmanagedType.I4)] public int    XrefRecNo;
        [MarshalAs(UnmanagedType.I4)] public int    DataSrc;
        [MarshalAs(UnmanagedType.I4)] public int    StatExp;
        [MarshalAs(UnmanagedType.I4)] public int    SOLStDt;
        /// <summary>
        /// SOLStDt ends at 404, so this double is padded to 408.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double SOLStAm;
        [MarshalAs(UnmanagedType.I4)] public int    IRSSOL;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)] public string SOLComm;
        /// <summary>
        /// SOLComm occupies offsets 420 to 671 and holds at most 250 characters, so PmRfAmt is
        /// padded to 672.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double PmRfAmt;
    }
}
