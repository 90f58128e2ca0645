/*
 * Transaction record laid out field by field for native code: mostly 4-byte integers, two doubles
 * and several fixed-length inline ANSI text buffers, 512 bytes in all. Field order is the binary
 * contract, so moving, adding or removing a field shifts every later offset, including the padding
 * placed before each double.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    public struct STran
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecTran;
        [MarshalAs(UnmanagedType.I4)]
        public int RecMod;

        [MarshalAs(UnmanagedType.I4)]
        public int RecSource;
        [MarshalAs(UnmanagedType.I4)]
        public int Code;
        [MarshalAs(UnmanagedType.I4)]
        public int Date;
        /// <summary>
        /// Five integers end at offset 20, so under default 8-byte alignment 4 padding bytes come
        /// before Amount, which starts at offset 24.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amount;

        [MarshalAs(UnmanagedType.I4)]
        public int UseIncl;
        [MarshalAs(UnmanagedType.I4)]
        public int UseAdjDat;
        [MarshalAs(UnmanagedType.I4)]
        public int UseBlkDat;

        [MarshalAs(UnmanagedType.I4)]
        public int XCancel;
        [MarshalAs(UnmanagedType.I4)]
        public int IdNum;
        [MarshalAs(UnmanagedType.I4)]
        public int TranType;
        [MarshalAs(UnmanagedType.I4)]
        public int XRecMod;
        [MarshalAs(UnmanagedType.I4)]
        public int XRecTran;
        /// <summary>
        /// Inline 300-byte buffer starting at offset 64; longer text is cut so that at most 299
        /// characters plus the terminator reach native code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string RecCom;
        [MarshalAs(UnmanagedType.I4)]
        public int ExclCode;
        [MarshalAs(UnmanagedType.I4)]
        public int CarryBack;
        [MarshalAs(UnmanagedType.I4)]
        public int CbYear;
        [MarshalAs(UnmanagedType.I4)]
        public int SuspCode;
        [MarshalAs(UnmanagedType.I4)]
        public int Date1;

        [MarshalAs(UnmanagedType.I4)]
        public int XrTaxId;
        [MarshalAs(UnmanagedType.I4)]
        public int XrYear;
        [MarshalAs(UnmanagedType.I4)]
        public int XrMo;
        [MarshalAs(UnmanagedType.I4)]
        public int XrTypeNo;

        [MarshalAs(UnmanagedType.I4)]
        public int StatExpDate;

        /// <summary>
        /// StatOver, StatUnder and QUAMERAAdded are 5 bytes each inline, room for four characters
        /// plus the terminator; they end at 419, so DataSrc is padded to 420.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string StatOver;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string StatUnder;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string QUAMERAAdded;

        [MarshalAs(UnmanagedType.I4)]
        public int DataSrc;
        /// <summary>
        /// XrModDesc keeps up to 24 characters and XrTaxIdChar up to 14, unlike the integer XrTaxId
        /// above.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string XrModDesc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string XrTaxIdChar;

        [MarshalAs(UnmanagedType.I4)]
        public int NonGattRedux;

        [MarshalAs(UnmanagedType.I4)]
        public int Tmp1;

        /// <summary>
        /// Tmp1 ends at offset 472, already a multiple of 8, so Tmp2 needs no padding; Tmp3 then
        /// runs to 510 and the record rounds up to 512 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Tmp2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Tmp3;
    }
}
