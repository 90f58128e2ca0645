using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Corporate Estimated Liability Calc Record Format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1, Size = 27)]
    public struct SEstCorpOther
    {
        /// <summary>
        /// ECS Questionable Item Type:
        ///    1 = Exception #1 for 75% Penalty
        ///    2 = Exception #2 for 75% Penalty
        ///    3 = Exception #3 for 75% Penalty
        ///    4 = Exception #4 for 75% Penalty
        ///    5 = Exception #6 for 50% Penalty
        ///    6 = Exception #1 for Other Penalty
        ///    7 = Exception #2 for Other Penalty
        ///    8 = Exception #3 for Other Penalty
        ///    9 = Exception #4 for Other Penalty
        ///   10 = Exception #6 for Other Penalty.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Type;

        /// <summary>
        /// Quarter     (Data Entry Only)
        ///        1 = April-June
        ///        2 = July-September
        ///        3 = October-December.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Qtr;

        /// <summary>
        /// Payer Receipt Transposition.
        ///   Addition=1//Reduction=0
        /// This value is derived and is not user selectable.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 RecTran;

        /// <summary>
        /// Exception Date (CCYYMMDD).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Date;

        /// <summary>
        /// Exception Amount.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Amt;
    }
}
