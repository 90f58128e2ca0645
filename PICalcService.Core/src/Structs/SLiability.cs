using System;
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// IRSCALC Format Time to Payment Liabilities(IRC Event) Input Records
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 24)]
    public struct SLiability
    {
        /// <summary>
        /// 4 = Maturity date
        /// 5 = Making Statutory Payments
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 RecMod;

        /// <summary>
        /// 14 = Installment Payments
        /// 20 = Installment Payments for S-Corp
        /// 17 = Estimated Payment
        /// 23 = Estimated Payment for S-Corp.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 RecTran;

        /// <summary>
        /// Counter
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 LiabCnt;

        /// <summary>
        /// Date payment is made, CCYYMMDD
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 LiabDt;

        /// <summary>
        /// Any customized payment
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double LiabAmt;
    }
}
