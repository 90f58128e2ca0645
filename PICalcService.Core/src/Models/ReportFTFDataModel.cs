/*
 * Holds one failure-to-file report row as auto-properties only, with no logic of its own. Nothing
 * here checks or computes the amounts, so whoever fills it keeps them consistent.
 */
using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Failure to file report data row. IncomeReturnInd, FraudulentInd and SuspendedInd are string
    /// indicators. The amounts run from monthly through concurrent FTP and pre-minimum to minimum
    /// and total, with MinPenaltyThresholdAmount alongside.
    /// </summary>
    public class ReportFTFDataModel
    {
        public int ReportLinkNumber { get; set; }
        public string Header1Text { get; set; }
        public string Header2Text { get; set; }
        /// <summary>
        /// These return dates are nullable, so an unset date stays null rather than defaulting to
        /// DateTime.MinValue. Callers must check HasValue before formatting or comparing them.
        /// </summary>
        public DateTime? WithoutExtReturnDueDate { get; set; }
        public DateTime? WithExtReturnDueDate { get; set; }
        public DateTime? ReturnReceivedDate { get; set; }
        /// <summary>
        /// PenaltyMonthsNum and PenaltyRate are plain numbers with no range check here, and a new
        /// instance holds 0 for both.
        /// </summary>
        public int PenaltyMonthsNum { get; set; }
        public double PenaltyRate { get; set; }
        public string IncomeReturnInd { get; set; }
        public string FraudulentInd { get; set; }
        public DateTime? ComputeThroughDt { get; set; }
        public double InterestBalanceAmount { get; set; }
        public double MonthlyPenaltyAmount { get; set; }
        public double InitialCompPenaltyAmount { get; set; }
        public double ConcurrentFTPPenaltyAmount { get; set; }
        public double PreminimumPenaltyAmount { get; set; }
        public double MinimumPenaltyAmount { get; set; }
        public double TotalPenaltyAmount { get; set; }
        public int SectionCode { get; set; }
        public int TransactionCode { get; set; }
        public string TransactionDescription { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double TransactionAmount { get; set; }
        public DateTime? SuspensionStartDate { get; set; }
        public DateTime? AdjustedDate { get; set; }
        /// <summary>
        /// TimestampText is kept as text rather than a DateTime, so no parsing or culture rules
        /// apply to it in this class.
        /// </summary>
        public string TimestampText { get; set; }
        public int PenaltyPeriod { get; set; }
        public string PenaltyPeriodDescription { get; set; }
        public string SoftwareReleaseNum { get; set; }
        public double MinPenaltyThresholdAmount { get; set; }
        public string SuspendedInd { get; set; }
    }
}
