using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Date Additional Input Data 
    /// Format of record for 1040, 941, or 720 type Forms
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 36)]
    public struct SFTDAdditional
    {
        /// <summary>
        /// End Date of Time to Date Period.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 enddate;

        /// <summary>
        /// Thru Date of Time to Date Period.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 thrudate;

        /// <summary>
        /// Deposit Type:  0=None/1=Yearly/2=Monthly/3=Semi-Monthly/4=Non-Elec.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DepType;

        /// <summary>
        /// Convert IRC 6656 to Deposit Months? (0=No/1=Yes)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ConvertMo;

        /// <summary>
        /// Has converted electronic deposit month (>0)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Elecdep;

        /// <summary>
        ///  Y2K Condition in Effect During this Period? (0=No/1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Y2k;

        /// <summary>
        /// Override Waive Threshold Amount? (0=No|1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Waive;

        /// <summary>
        /// Optimize Ending Date to Maximize Penalty? (0=No/1=Yes).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Optmize;
    }
}
