using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Date Credit (payment) record
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 52)]
    public struct SFTDCredits
    {
        /// <summary>
        /// (FORMAT Field 1-2) Penalty Code:
        /// 17=6656/IRC Rate/Dep.
        /// 20=6156/IRC Rate/W/H.
        /// 19=6611/6621/IRC Rate/F.O.
        ///  1=6651/Corp Rate/S-Sol.
        ///  2=6651/Indiv Rate/S-Sol.
        ///  4=6651/6653/Corp Rate/Fraud 75%.
        ///  5=6651/6653/Indiv Rate/Fraud 75%.
        ///  7=6651/6656/Corp Rate/Fraud 75%.
        ///  8=6651/6656/Indiv Rate/Fraud 75%.
        /// 10=6651/6653/Corp Rate/Fraud 50%.
        /// 11=6651/6653/Indiv Rate/Fraud 50%.
        /// 13=6651/6656/Corp Rate/Fraud 50%.
        /// 14=6651/6656/Indiv Rate/Fraud 50%.
        /// 16=6651/No Instmt/Corp Rate/F.O.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.--
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// (FMT Fld 3-10) Payment Date  (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Date;

        /// <summary>
        /// (FMT Fld 11-18) Payment Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amt;

        /// <summary>
        /// Full Credit amt available per Due,Net, or Disallow Amts.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Avail;

        /// <summary>
        /// Avoid Penalty?  (0=No/1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Avoid;

        /// <summary>
        /// Electronic Deposit Flag?  (0=No/1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Tc;

        /// <summary>
        /// RA-Renumbered Trans. No.--
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 TxnNo;

        /// <summary>
        /// Not A User Input; Reserved for Credit Ordering Code.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CredReserved;
        /// <summary>
        /// With the default packing, CredReserved starts at offset 48 because doubles align to 8
        /// bytes. That leaves 4 unused bytes after Date and 4 more after TxnNo. HasOverDt follows
        /// CredReserved at offset 56. Field order alone fixes these offsets, so any new field
        /// belongs after this one, not between existing ones. Inserting a field earlier would shift
        /// Amt, Avail and CredReserved, and the engine would then read dates and amounts from the
        /// wrong bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 HasOverDt;
    }
}
