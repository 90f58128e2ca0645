/*
 * Holds one fraud and accuracy penalty report row as auto-properties only. It computes nothing, so
 * agreement between the rate, base and result amounts depends entirely on whoever fills it.
 */
using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Fraud and accuracy penalty report data row. It carries penalty code and number plus section
    /// code, pre- and post-interest amounts, and the resulting penalty. Nullable dates may be
    /// absent.
    /// </summary>
    public class ReportFraudAccuracyDataModel
    {
        public int ReportLinkNumber { get; set; }
        public int PenaltyCode { get; set; }
        public int PenaltyNumber { get; set; }
        public int SectionCode { get; set; }
        public string Header1Text { get; set; }
        public string Header2Text { get; set; }
        /// <summary>
        /// These dates are nullable and stay null until set, so a missing date can be told apart
        /// from DateTime.MinValue.
        /// </summary>
        public DateTime? ReturnDueDate { get; set; }
        public DateTime? WithExtReturnDueDate { get; set; }
        public DateTime? NoticeDate { get; set; }
        public DateTime? ComputeThroughDate { get; set; }
        public DateTime? TaxAssessmentDate { get; set; }
        /// <summary>
        /// Rates and amounts are doubles with no validation here. DoubleHelper.CompareDoubles,
        /// which treats values within 0.01 or within 1% as equal, can be used to compare them.
        /// </summary>
        public double PenaltyRate { get; set; }
        public double AdjustmentTotalAmount { get; set; }
        public double TotalTaxAmount { get; set; }
        public double ComputedPenaltyAmount { get; set; }
        public double PreInterestAmount { get; set; }
        public double PostInterestAmount { get; set; }
        public double InterestRate { get; set; }
        public double CompInterestAmount { get; set; }
        public double PenaltyResultAmount { get; set; }
        public int TransactionCode { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double AssessmentAmount { get; set; }
        public string TransactionDescription { get; set; }
        public DateTime? SuspensionStartDate { get; set; }
        public DateTime? AdjustedDate { get; set; }
        /// <summary>
        /// TimestampText and SoftwareReleaseNum are strings that default to null, not empty, on a
        /// new instance.
        /// </summary>
        public string TimestampText { get; set; }
        public string SoftwareReleaseNum { get; set; }
    }
}
