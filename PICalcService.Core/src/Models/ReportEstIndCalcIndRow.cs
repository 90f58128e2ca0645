/*
 * Flat row of estimated-tax installment figures (due and paid amounts, quarter and period bounds,
 * day counts, rate and result) with no logic.
 */
using System;

namespace PICalcService.Core.Models
{
    public class ReportEstIndCalcIndRow
    {
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public int InstNo { get; set; }
        public int DateHead { get; set; }
        /// <summary>
        /// All dates in this class are non-nullable, so any left unset hold DateTime.MinValue;
        /// ReportEstIndDataModel keeps the same kinds of dates nullable instead.
        /// </summary>
        public DateTime InstDue { get; set; }
        public double InstAmountDue { get; set; }
        public DateTime InstDate { get; set; }
        /// <summary>
        /// YearMonth is a plain int; nothing here fixes how year and month are packed into it.
        /// </summary>
        public int YearMonth { get; set; }
        public int PDateHead { get; set; }
        public double InstPaidAmount { get; set; }
        public DateTime QtrStart { get; set; }
        public DateTime QtrEnd { get; set; }
        public DateTime PerStart { get; set; }
        public DateTime PerEnd { get; set; }
        public int DaysInYear { get; set; }
        public int DaysInQtr { get; set; }
        public double Apr { get; set; }
        public double Result { get; set; }
        public int FormYear { get; set; }
        public int Code { get; set; }
        public DateTime TranDate { get; set; }
        public double TxnAmount { get; set; }
        public DateTime SuspDate { get; set; }
        public DateTime AdjDate { get; set; }
        public string Description { get; set; }
        public int Farmer { get; set; }
        public string Release { get; set; }
    }
}
