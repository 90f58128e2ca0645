/*
 * Settable values for one estimated individual penalty report line: installment due dates and
 * amounts, payments applied, quarter and calculation period bounds, day counts, interest rate,
 * computed penalty and transaction details, with no behavior.
 */
using System;

namespace PICalcService.Core.Models
{
    public class ReportEstIndDataModel
    {
        public string Header1Text { get; set; }
        public string Header2Text { get; set; }
        public int InstallPeriod { get; set; }
        public int FirstInstallPeriodInd { get; set; }
        /// <summary>
        /// Dates are nullable so an absent date stays null rather than DateTime.MinValue, which
        /// callers must check before use.
        /// </summary>
        public DateTime? InstallPeriodDueDate { get; set; }
        public double InstallPeriodAmountDue { get; set; }
        public DateTime? PaymentAppliedDate { get; set; }
        public int PaymentMonth { get; set; }
        public int NextPayment { get; set; }
        public double PaymentAmountApplied { get; set; }
        public DateTime? QuarterStartDate { get; set; }
        public DateTime? QuarterEndDate { get; set; }
        public DateTime? CalcPeriodStartDate { get; set; }
        public DateTime? CalcPeriodEndDate { get; set; }
        public int DaysInYear { get; set; }
        public int DaysInQuarter { get; set; }
        public double InterestRate { get; set; }
        public double ComputedPenaltyAmount { get; set; }
        public int FromYear { get; set; }
        public int TransactionCode { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double PenaltyAdjustmentAmount { get; set; }
        public DateTime? SuspensionStartDate { get; set; }
        public DateTime? AdjustedDate { get; set; }
        public string TransactionDescription { get; set; }
        public string SoftwareReleaseNum { get; set; }
        /// <summary>
        /// FarmerIndicator is an int here, not a bool, so values other than 0 and 1 are not ruled
        /// out.
        /// </summary>
        public int FarmerIndicator { get; set; }
        public int ReportLinkNumber { get; set; }
    }
}
