using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Designated Payment record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 44)]
    public struct SFTDDesg
    {
        /// <summary>
        /// (FORMAT Field 1-2) Penalty Code:
        ///  2=6651/Assessment/Tax/S-Sol.
        ///  9=6651/Add'l Assmt/Tax/S-Sol.
        /// 17=6656/IRC Rate/On Deposits
        /// 20=6156/IRC Rate/Wthhld tax
        /// 19=6611/6621/IRC6621/F.O.
        ///  1=6651/Corp Rate/S-Sol
        ///  3=6651/6653/Corp/S-Sol
        ///  4=6651/6653/Corp/Fraud75%
        ///  5=6651/6653/Indiv/Fraud75%
        ///  6=6651/6653/Corp/Fraud75%
        ///  7=6651/6656/Corp/Fraud
        ///  8=6651/6656/Indiv/Fraud75%
        /// 10=6651/6653/Corp/Fraud50%
        /// 11=6651/6653/Indiv/Fraud50%
        /// 12=6651/6653/Corp/Fraud50%
        /// 13=6651/6656/Corp/Fraud50%
        /// 14=6651/6656/Indiv/Fraud50%
        /// 16=6651/No Instmt/Corp/F.O.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc No.--
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// RA-Renumbered Transaction No.--
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 TxnNo;

        /// <summary>
        /// (FMT Fld 3-10) Due Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DueDate;

        /// <summary>
        /// Sort Indicator Code for Date Boundary Ordering
        ///   0 = Delete
        ///   1 = Due and Admin EPC1 NoOvld
        ///   2 = Due and NoAssmt,EPC,NoOvld
        ///   3 = Due and NoAssmt EPC2,or EPC2 Nlimit EPC1
        ///   4 = Due and NoAssmt or  EPC1,3,or EPC2 NoLimit
        ///   5 = New Due and EPC1,4 & NoOvedue
        ///   6 = New Due and EPC4 & Nlimit(EPC1)
        ///   7 = New Due(B4 Assmt) & Not EPC1
        ///   8 = Due and EPC1 Overdue>Due
        ///   9 = Due and EPC1 Overdue>Admin
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 SortInd;

        /// <summary>
        /// (FMT Fld 11-14) Designated Amt Indicator (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 SpecAmtInd;

        /// <summary>
        /// (FMT Fld 15-22) Specified Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double SpecAmt;

        /// <summary>
        /// End Date of the Penalty Period (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 EndDate;
    }
}
