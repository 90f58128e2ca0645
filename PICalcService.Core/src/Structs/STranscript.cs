/*
 * Transcript line for native code in sequential layout, mixing 4-byte integers, three doubles and
 * fixed inline ANSI text; with alignment padding it takes 672 bytes, and any field change shifts
 * every later offset.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STranscript
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ModNo;
        [MarshalAs(UnmanagedType.I4)]
        public int TxnNo;

        [MarshalAs(UnmanagedType.I4)]
        public int RefNo;
        [MarshalAs(UnmanagedType.I4)]
        public int TranCD;
        [MarshalAs(UnmanagedType.I4)]
        public int TxnDT;
        /// <summary>
        /// Five integers end at offset 20, so 4 padding bytes put TxnAMT at offset 24.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TxnAMT;
        [MarshalAs(UnmanagedType.I4)]
        public int AdjDT;
        [MarshalAs(UnmanagedType.I4)]
        public int SuspDT;
        [MarshalAs(UnmanagedType.I4)]
        public int TranType;
        [MarshalAs(UnmanagedType.I4)]
        public int Excluded;
        [MarshalAs(UnmanagedType.I4)]
        public int ExcludeCD;
        [MarshalAs(UnmanagedType.I4)]
        public int ReduceGATT;
        [MarshalAs(UnmanagedType.I4)]
        public int SuspCD;
        /// <summary>
        /// Comment and SOLComment hold up to 250 characters, AbbrComment 25 and XrefTaxID 20, each
        /// plus a terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
        public string Comment;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
        public string AbbrComment;
        [MarshalAs(UnmanagedType.I4)]
        public int Added;
        [MarshalAs(UnmanagedType.I4)]
        public int CancelTxnNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string XrefTaxID;
        [MarshalAs(UnmanagedType.I4)]
        public int XrefPeriod;
        [MarshalAs(UnmanagedType.I4)]
        public int XrefTaxType;
        [MarshalAs(UnmanagedType.I4)]
        public int XrefTxnNo;
        [MarshalAs(UnmanagedType.I4)]
        public int DataSrce;
        [MarshalAs(UnmanagedType.I4)]
        public int StatExpDT;
        [MarshalAs(UnmanagedType.I4)]
        public int SOLStartDT;
        /// <summary>
        /// SOLStartDT ends at offset 396, so 4 padding bytes move SOLStartAMT to 400.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double SOLStartAMT;
        [MarshalAs(UnmanagedType.I4)]
        public int IRSSOL;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 251)]
        public string SOLComment;
        /// <summary>
        /// SOLComment ends at offset 663; PaymentRefund is aligned to 664, giving the 672-byte
        /// total.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PaymentRefund;
    }
}
