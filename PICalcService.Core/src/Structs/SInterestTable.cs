using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// This table employs the 3 Parallel 4 interest rates.  (IC3P49)
    /// It controls the interest rates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 76)]
    public struct SInterestTable
    {
        /// <summary>
        /// Jurisdiction - This field will default to 98 for present day
        ///  dates, or 99 for dates in the past. However, any value from
        ///  1 to 98 may be entered, and the table will be valid for that
        ///  jurisdiction only.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 JurCd;

        /// <summary>
        /// Interest Type -
        /// (1)  U - Underpayment Rate
        /// (2)  L - Mandatory LCU/GATT Rate
        /// (3)  O - Overpayment Rate
        /// (4)  G - Mandatory GATT Rate
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 IntNo;

        /// <summary>
        /// Begin Date - CCYYMMDD format
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 BegDate;

        /// <summary>
        /// End Date (CCYYMMDD format)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 EndDate;

        /// <summary>
        /// Estimated Interest? 0=No/1=Yes
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Est;

        /// <summary>
        /// Underpayment Rate - Whole Number Decimals
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double RUnder;

        /// <summary>
        /// Mandatory LCU Rate - Whole Number Decimals Applies to some years
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double RLcu;

        /// <summary>
        /// Overpayment Rate - Whole Number Decimals
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ROver;

        /// <summary>
        /// Mandatory GATT Rate  - Whole Number Decimals Applies to some years
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double RGatt;

        /// <summary>
        /// Computing Code -  This code controls the interest computing
        /// method for statutory interest.
        ///  DATE-DIFF = 1 - Actual days
        ///  MONTH-DIFF = 2 - Statutory month table based on
        ///               PY-MONTHS-DIFF =  11 (Before 1975)
        ///               CY-MONTHS-DIFF =  58 (1974-1978)
        ///               CY-MONTHS-DIFF = 30.42 (after 1978)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CompCd;

        /// <summary>
        /// Day Basis -  This code denotes the number of days in a year.
        ///  298 = 365
        /// 2484 = 366
        /// 2485 = 360
        /// 2520 = Leap Year days in Feb.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DaysCd;

        /// <summary>
        /// Compounding Option -  This code defines the parallel 4 interest
        /// period for penalty interest(97/98) to be added or not added.
        /// Declared IC3P49 to be use it for PI for TFO Penalty Calc.
        ///  1 = Penalty interest compounds daily (Default 1040 Agreements)
        /// 2 = Penalty interest not compounding daily (Default 941 filings)
        /// 3 = Add Penalty interest for every 91 days of delinquency (COB)
        ///     Added IC3P49 requirement 3.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CompOp;
    }
}
