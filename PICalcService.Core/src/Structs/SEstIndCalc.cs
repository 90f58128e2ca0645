using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Estimated Individual Calculation Output Format
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 260)]
    public struct SEstIndCalc
    {
        /// <summary>
        /// Penalty Code (1-7)
        /// 1 = Fraud Penalty
        /// 2 = Other Penalty
        /// 3 = S-Corp Fraud Penalty
        /// 4 = 2-Year Statute of Limitations
        /// 5 = Revoked Payment Agreement
        /// 6 = Bankruptcy
        /// 7 = Death of EO
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 PenNo;

        /// <summary>
        /// Original Assessment date
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AssDt;

        /// <summary>
        /// Auto-Compute justification code
        /// 0=No
        /// 1=Computed Successfully
        /// 2=Missing Data
        /// 3=Invalid Data
        /// 4=Zero Tax
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AutoCom;

        /// <summary>
        /// Current Tax
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CurrTax;

        /// <summary>
        /// Compute Taxpayer AGI
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 AgiExc;

        /// <summary>
        /// No PYSA Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 NoPYSH;

        /// <summary>
        /// Married Filing Separately Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MarrSep;

        /// <summary>
        /// Nonresident Alien Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 NrAlien;

        /// <summary>
        /// Death of EO Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Dead;

        /// <summary>
        /// Date of Death
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DeathDt;

        /// <summary>
        /// Past Year Tax
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PyrTax;

        /// <summary>
        /// Number of Exceptions
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ExcNo;

        /// <summary>
        /// Assessment Statute-Barring Exception (Interest Type 1)
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt1;

        /// <summary>
        /// Amount Covered by Personal Bankruptcy Exception (Interest Type 2)
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt2;

        /// <summary>
        /// Amount Due from a Business Bankruptcy Exception (Interest Type 3)
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt3;

        /// <summary>
        /// Interest on Tax Not Subject to Penalty Exception (Interest Type 4)
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt4;

        /// <summary>
        /// Statutory Exception 1 Payment Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt1;

        /// <summary>
        /// Statutory Exception 2 Payment Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt2;

        /// <summary>
        /// Statutory Exception 3 Payment Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt3;

        /// <summary>
        /// Statutory Exception 4 Payment Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OpyAmt4;

        /// <summary>
        /// Override CE Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 OvrCE;

        /// <summary>
        /// Overridden CE Credit Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Oceamt;

        /// <summary>
        /// Farmer Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Farmer;

        /// <summary>
        /// Override Withholding Amount 1
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOv1;

        /// <summary>
        /// Override Withholding Amount 2
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOv2;

        /// <summary>
        /// Override Withholding Amount 3
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOv3;

        /// <summary>
        /// Override Withholding Amount 4
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOv4;

        /// <summary>
        /// Interim Penalty Increase Withholding Override Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WithOv6;

        /// <summary>
        /// Interim Penalty Increase Exception Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ExcAmt6;

        /// <summary>
        /// Monthly Interim Exception 6 Payment Amount
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OPyAmt6;

        /// <summary>
        /// Monthly Calculation Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 MonPer;

        /// <summary>
        /// Payment Date 1
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per1Dt;

        /// <summary>
        /// Payment Date 2
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per2Dt;

        /// <summary>
        /// Payment Date 3
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per3Dt;

        /// <summary>
        /// Payment Date 4
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per4Dt;

        /// <summary>
        /// Interim Penalty Increase Amount Date
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Per6Dt;

        /// <summary>
        /// Assessment Year
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 FormYr;

        /// <summary>
        /// Delinquency Period Exception Table
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ExcpTb;

        /// <summary>
        /// Split Interest Table
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 WaivEnt;

        /// <summary>
        /// Split Interest Table
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 WaivPrt;

        /// <summary>
        /// Withholding Payment Date Table
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 WHPdDt;

        /// <summary>
        /// Joint Return Amopunt Table
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 JntRet;

        /// <summary>
        /// Other Taxes
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OthTax;

        /// <summary>
        /// Earned Income Credit
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EICrd;

        /// <summary>
        /// Child Tax Credit
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CTCrd;

        /// <summary>
        /// Fuel Credit
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OFuelAm;

        /// <summary>
        /// Healthcare Credit
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double HICrd;

        /// <summary>
        /// No PY Return Indicator
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 NPYrRet;
    }
}
