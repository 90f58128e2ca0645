using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Date Makeup Updates Record
    /// Disallowed Fuel Credit Update Formats
    /// 
    /// Refer to Statutory Table for "Naming Convention"
    /// Add;  0=Disabled, 1=Enabled
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SFTDMakeUpdates
    {
        /// <summary>
        /// Calculation Type:
        ///  1 = Disallow Makeup Liability Updates
        ///  2 = Add Makeup Liability Updates
        ///  3 = Disallowed Fuel Credit Updates
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Number of Liability month updates.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Liabmo;

        /// <summary>
        /// Credit Makeup DT Eligibility Method
        /// 0 = Ineligible (Default.)
        /// 1 = Eligible after 30th day following the latter
        ///     of Liability or Credit Date.
        /// 2 = Eligible if Credit Date befor 32nd day of the Liability.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Makeup;
    }
}
