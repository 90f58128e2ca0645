/*
 * Settable values for one failure-to-pay report line: return due date without extension,
 * installment agreement window, balance, months and rate of the computation, notice details,
 * totals and transaction data, with no behavior.
 */
using System;

namespace PICalcService.Core.Models
{
    public class ReportFTPDataModel
    {
        public int ReportLinkNumber { get; set; }
        public string Header1Text { get; set; }
        public string Header2Text { get; set; }
        public DateTime? WithoutExtReturnDueDate { get; set; }
        /// <summary>
        /// Levy, jeopardy and installment-agreement flags are bools, but the bankruptcy and
        /// suspended indicators are strings, so their values are text rather than true or false.
        /// </summary>
        public bool InstallAgreeInd { get; set; }
        public DateTime? InstallAgreeStartDate { get; set; }
        public DateTime? InstallAgreeEndDate { get; set; }
        public int SectionCode { get; set; }
        public double BalanceComputeAmount { get; set; }
        public int CalculationMonthsNum { get; set; }
        public double PenaltyRate { get; set; }
        public double PenaltyBalanceAmount { get; set; }
        public DateTime? NoticeDate { get; set; }
        public bool LevyInd { get; set; }
        public bool JeopardyInd { get; set; }
        public double NoticePenaltyAmount { get; set; }
        public double TotalAmount { get; set; }
        public string TransactionDescription { get; set; }
        public DateTime? ComputeThroughDate { get; set; }
        public int SubSectionCode { get; set; }
        public int TransactionCode { get; set; }
        public DateTime? TransactionDate { get; set; }
        public DateTime? SuspensionStartDate { get; set; }
        public DateTime? AdjustedDate { get; set; }
        /// <summary>
        /// The timestamp is kept as text, not parsed into a date.
        /// </summary>
        public string TimestampText { get; set; }
        public string BankruptcyInd { get; set; }
        public string SoftwareReleaseNum { get; set; }
        public string SuspendedInd { get; set; }
    }
}
