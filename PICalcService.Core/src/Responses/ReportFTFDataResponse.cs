/*
 * One row of the FTF report, as Json.NET reads and writes it under the attribute keys. It holds
 * the filing dates, the penalty months and rate, a set of penalty amounts running from the initial
 * computed figure to the total, and the details of the transaction behind the row. Dates and the
 * timestamp stay as unparsed strings, amounts are Double, and the indicators are strings, so their
 * allowed values are fixed by whatever produces them rather than by this type. Several keys are
 * spelled differently from their properties, and only the key spelling decides what matches in the
 * JSON.
 */
using Newtonsoft.Json;
using System;

namespace PICalcService.Core.Responses
{
    public class ReportFTFDataResponse
    {
        [JsonProperty("header1Txt")]
        public String Header1Text { get; set; }
        [JsonProperty("header2Txt")]
        public String Header2Text { get; set; }
        [JsonProperty("withoutExtReturnDueDt")]
        public String WithoutExtReturnDueDate { get; set; }
        [JsonProperty("withExtReturnDueDt")]
        public String WithExtReturnDueDate { get; set; }
        [JsonProperty("returnReceivedDt")]
        public String ReturnReceivedDate { get; set; }
        [JsonProperty("penaltyMonthsNum")]
        public int PenaltyMonthsNum { get; set; }
        [JsonProperty("penaltyRt")]
        public Double PenaltyRate { get; set; }
        [JsonProperty("incomeReturnInd")]
        public String IncomeReturnInd { get; set; }
        [JsonProperty("fraudulentInd")]
        public String FraudulentInd { get; set; }
        /// <summary>
        /// The key is computeThoughDt, the same spelling the FTP row uses; it has to stay exactly
        /// as written for the field to bind.
        /// </summary>
        [JsonProperty("computeThoughDt")]
        public String ComputeThroughDt { get; set; }
        /// <summary>
        /// The key spelling intrestBalanceAmt is what Json.NET matches, not the property name.
        /// </summary>
        [JsonProperty("intrestBalanceAmt")]
        public Double InterestBalanceAmount { get; set; }
        [JsonProperty("monthlyPenaltyAmt")]
        public Double MonthlyPenaltyAmount { get; set; }
        [JsonProperty("initialCompPenaltyAmt")]
        public Double InitialCompPenaltyAmount { get; set; }
        [JsonProperty("concurrentFTPPenaltyAmt")]
        public Double ConcurrentFTPPenaltyAmount { get; set; }
        /// <summary>
        /// The preminimum and minimum amounts, together with MinPenaltyThresholdAmount further
        /// down, are carried side by side; this type only holds them and computes nothing.
        /// </summary>
        [JsonProperty("preminimumPenaltyAmt")]
        public Double PreminimumPenaltyAmount { get; set; }
        [JsonProperty("minimumPenaltyAmt")]
        public Double MinimumPenaltyAmount { get; set; }
        [JsonProperty("totalPenaltyAmt")]
        public Double TotalPenaltyAmount { get; set; }
        [JsonProperty("sectionCd")]
        public int SectionCode { get; set; }
        [JsonProperty("transactionCd")]
        public int TransactionCode { get; set; }
        [JsonProperty("transactionDsc")]
        public String TransactionDescription { get; set; }
        [JsonProperty("transactionDt")]
        public String TransactionDate { get; set; }
        [JsonProperty("transactionAmt")]
        public Double TransactionAmount { get; set; }
        [JsonProperty("suspensionStartDt")]
        public String SuspensionStartDate { get; set; }
        [JsonProperty("adjustedDt")]
        public String AdjustedDate { get; set; }
        [JsonProperty("timestampTxt")]
        public String TimestampText { get; set; }
        /// <summary>
        /// The key penatlyPrd maps to PenaltyPeriod; an int, so a missing key reads as 0.
        /// </summary>
        [JsonProperty("penatlyPrd")]
        public int PenaltyPeriod { get; set; }
        [JsonProperty("penaltyPeriodDsc")]
        public String PenaltyPeriodDescription { get; set; }
        [JsonProperty("softwareReleaseNum")]
        public String SoftwareReleaseNum { get; set; }
        [JsonProperty("minPenaltyThresholdAmt")]
        public Double MinPenaltyThresholdAmount { get; set; }
        /// <summary>
        /// A string flag here, while the FTP row keeps its levy and jeopardy flags as Boolean.
        /// </summary>
        [JsonProperty("suspendedInd")]
        public String SuspendedInd { get; set; }
        [JsonProperty("reportLinkNum")]
        public int ReportLinkNumber { get; set; }
        
    }
}
