/*
 * Header and footer data for a report: titles and header text, the run-to date, method and netting
 * descriptions, netting dates, paired revised and transcript amounts for totals, underpayments and
 * overpayments, several interest amounts, and display flags; the class holds values only.
 */
using System;

namespace PICalcService.Core.Models
{
    public class ReportHeaderModel
    {
        public int ReportLinkNum { get; set; }
        public int ReportNum { get; set; }
        public string ReportTitleTxt { get; set; }
        public int ModuleNum { get; set; }
        public string Header1Text { get; set; }
        public string Header2Text { get; set; }
        public string Header3Text { get; set; }
        /// <summary>
        /// RunToDate and the three netting dates are non-nullable, so unset ones read as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime RunToDate { get; set; }
        public string ModuleNettingStatusText { get; set; }
        public string RunMethodText { get; set; }
        public string NettingMethodText { get; set; }
        public string GattMethodText { get; set; }
        public string LCUMethodText { get; set; }
        /// <summary>
        /// These three dates are stored as strings, unlike the DateTime fields, so any comparison
        /// needs parsing first and an empty string is possible.
        /// </summary>
        public string GattDate { get; set; }
        public string LCUDate { get; set; }
        public string LCU2Date { get; set; }
        public bool PrintHeaderInd { get; set; }
        public bool CorporateClientInd { get; set; }
        public bool ConsolidateErrorInd { get; set; }
        public string ReportFooterTS { get; set; }
        public DateTime NettingOverpayDate { get; set; }
        public DateTime NettingUnderpayDate { get; set; }
        public DateTime NettingSuspensionDate { get; set; }
        public bool CommentsInd { get; set; }
        /// <summary>
        /// Revised and transcript amounts come in pairs for total, underpayment and overpayment, so
        /// each revised figure has a transcript counterpart to compare against.
        /// </summary>
        public double RevisedTotalAmount { get; set; }
        public double TranscriptTotalAmount { get; set; }
        public double RevisedUnderpayAmount { get; set; }
        public double TranscriptUnderpayAmount { get; set; }
        public double DeferredInterestAmount { get; set; }
        public double RevisedOverpayAmount { get; set; }
        public double TranscriptOverpayAmount { get; set; }
        public double OverpayInterestAmount { get; set; }
        public double PrincipleInterestAmount { get; set; }
        public double RefundAmount { get; set; }
        public double Interest1Amount { get; set; }
        public double Interest2Amount { get; set; }
        public double RevisedInterestAmount { get; set; }
        public double AbateInterestAmount { get; set; }
        public bool NettingInd { get; set; }
        public string Section1HeaderText { get; set; }
        public string Section2HeaderText { get; set; }
        public string Footer1Text { get; set; }
        public string Footer2Text { get; set; }
        public string Footer3Text { get; set; }
        public string ProductVersionText { get; set; }
    }
}
