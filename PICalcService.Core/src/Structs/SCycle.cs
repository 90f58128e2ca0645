using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// This table holds the cycle start and end dates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 12)]
    public struct SCycle
    {
        /// <summary>
        /// JCP-1 Cycle Code ("DL", "DS", etc)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 CycleCd;
        /// <summary>
        /// JCP-1 Cycle Start Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 StartDate;
        /// <summary>
        /// JCP-1 Cycle End Date (CCYYMMDD)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 EndDate;
    }
}
