using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Payment Assessment and Payment Record
    ///   This record type is used for four types of IRC Statutory Events:
    /// 16=6671 Assessment
    /// 17=6656 Estimated Payment
    /// 51=Forgiven EIC
    /// 53=Forgiven Fuel Credit.
    /// 55=Immediate Forgiven Fuel
    /// 
    /// Transaction types 141-180 are applied by the UDT system for screening 
    /// a taxpayer's account prior to time to payment calculations. 
    /// respective IRC Statutory Rate Event. This table is not one that is
    /// editable by an end-user and is primarily for tax administration personnel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 32)]
    public struct SFTPAssPayExist
    {
        /// <summary>
        /// Record Type:
        ///  4=Proposed Assessment (6651a/100% Penalty)
        ///  7=Assessed Amount (6671/Bill)
        ///  9=Estimated Tax Payment (6152/6156/6657/6655/Pmt)
        /// 13=Withholding Payment (6152/6156/6657/6655/Pmt)
        /// 16=Interest Bearing Credits (6611/6621/Credit)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Penalty Code:
        /// 2=Penalty Code
        /// 3=Penalty Code
        /// 16=Penalty Code
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// RA-Renumbered Calc. No.-- match with Liabilities/Additional Assmt/Est...
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CalcNo;

        /// <summary>
        /// RA-Renumbered Transaction No.--  match with Liabilities/Add'l Assmt/Est..
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 TxnNo;

        /// <summary>
        /// Date of Additional Assessment, Estimated, or Withholding Payment (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Date;

        /// <summary>
        /// Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amt;
    }
}
