using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Corporate Estimated Liability Calc Record Format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 244)]
    public struct SEstCorpCalc
    {
        /// <summary>
        /// Penalty Code (1 - 9)
        ///  1 = 75% Penalty for Fraud
        ///  2 = Other Penalty
        ///  3 = 50% Penalty for Fraud
        ///  4 = 2-year SOL on Assessment
        ///  5 = Revoke Payment Agreement
        ///  6 = File Bankruptcy
        ///  7 = EO is Not Home Residence of Entity
        ///  8 = Death of EO
        ///  9 = Completed Liens
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenCode;

        /// <summary>
        /// Original assessment date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AssDate;

        /// <summary>
        /// Auto-compute justification code?
        ///  0=No
        ///  1=Computed Successfully
        ///  2=Missing Data
        ///  3=Late Entity Type
        ///  4=Not Overpaid
        ///  5=No Delinq Status Filed
        ///  6=No Delinq Notice Dates Filed
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AutoComp;

        /// <summary>
        /// Original Tax liability.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CurrTax;

        /// <summary>
        /// Large Corporation? 0=No / 1=Yes
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 LrgCorp;

        /// <summary>
        /// Prior-Yr Tax.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PhcTax;

        /// <summary>
        /// Use overridden fuel.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 OvrFuel;

        /// <summary>
        /// Fuel Credit.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OfFuelAm;

        /// <summary>
        /// Fuel Credit Table.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 FuelTb;

        /// <summary>
        /// other credit.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OthCred;

        /// <summary>
        /// Prior-Yr Tax.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PYrTax;

        /// <summary>
        /// Exception Number.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ExcNo;

        /// <summary>
        /// Exception #1 Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt1;

        /// <summary>
        /// Exception #2 Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt2;

        /// <summary>
        /// Exception #3 Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt3;

        /// <summary>
        /// Exception #4 Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt4;

        /// <summary>
        /// Exception #1 Payment Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt1;

        /// <summary>
        /// Exception #2 Payment Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt2;

        /// <summary>
        /// Exception #3 Payment Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt3;

        /// <summary>
        /// Exception #4 Payment Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt4;

        /// <summary>
        /// Round Table to Use for Payment 1.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay1Tb;

        /// <summary>
        /// Round Table to Use for Payment 2.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay2Tb;

        /// <summary>
        /// Round Table to Use for Payment 3.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay3Tb;

        /// <summary>
        /// Round Table to Use for Payment 4.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay4Tb;

        /// <summary>
        /// Round Table to Use for Payment 5.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay5Tb;

        /// <summary>
        /// Overide C.E. Tax Credit? (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 OverCe;

        /// <summary>
        /// Overridden C.E. Tax Credit Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CeAmt;

        /// <summary>
        /// C.E. Tax Credit Rounding Table.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CETb;

        /// <summary>
        /// Table of EX Date =>Payment AmountsT.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ExistTb;

        /// <summary>
        /// Except Date => +Interest Amount Table.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ExcptTbl;

        /// <summary>
        /// paydate =>withholding Amount Table.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 WithTbl;

        /// <summary>
        /// withhold override Amount 1.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOvr1;

        /// <summary>
        /// withhold override Amount 2.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOvr2;

        /// <summary>
        /// withhold override Amount 3.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOvr3;

        /// <summary>
        /// withhold override Amount 4.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOvr4;

        /// <summary>
        /// Interim penalty increase amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOvr6;

        /// <summary>
        /// Interim penalty increase exception amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt6;

        /// <summary>
        /// Interim penalty increase payment amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt6;

        /// <summary>
        /// Round Table to Use for Payment 6.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Pay6Tb;

        /// <summary>
        /// Monthly mode?  0=no/1=Yes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MonPer;

        /// <summary>
        /// Date of payment 1.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per1Dt;

        /// <summary>
        /// Date of payment 2.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per2Dt;

        /// <summary>
        /// Date of payment 3.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per3Dt;

        /// <summary>
        /// Date of payment 4.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per4Dt;

        /// <summary>
        /// Date of the interim penalty increase amt.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per6Dt;

        /// <summary>
        /// Disallowed R&D Credit Exception Table.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DRTb;

        /// <summary>
        /// Date range (9999 = through current date).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PerendDate;

        /// <summary>
        /// Date of CTB-8 Proposed Assessment (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AssBill;
    }
}
