/*
 * One row of an FTP report. DataResponse uses this same type for both its FTPA2 and FTPA3 row
 * sets, so any change here alters both payloads. Json.NET maps each property to the key in its
 * attribute. Dates and the timestamp are unparsed strings, and amounts are Double. Indicators are
 * mixed: three are Boolean and two are strings.
 */
using Newtonsoft.Json;
using System;

namespace PICalcService.Core.Responses
{
    public class ReportFTPDataResponse
    {
        [JsonProperty("header1Txt")]
        public String Header1Text { get; set; }
        [JsonProperty("header2Txt")]
        public String Header2Text { get; set; }
        [JsonProperty("withoutExtReturnDueDt")]
        public String WithoutExtReturnDueDate { get; set; }
        /// <summary>
        /// A Boolean, so a JSON true/false is expected and a missing key reads as false; the string
        /// indicators further down read as null instead.
        /// </summary>
        [JsonProperty("installAgreeInd")]
        public Boolean InstallAgreeInd { get; set; }
        [JsonProperty("installAgreeStartDt")]
        public String InstallAgreeStartDate { get; set; }
        [JsonProperty("installAgreeEndDt")]
        public String InstallAgreeEndDate { get; set; }
        [JsonProperty("sectionCd")]
        public int SectionCode { get; set; }
        [JsonProperty("balanceComputeAmt")]
        public Double BalanceComputeAmount { get; set; }
        [JsonProperty("calculationMonthsNum")]
        public int CalculationMonthsNum { get; set; }
        [JsonProperty("penaltyRt")]
        public Double PenaltyRate { get; set; }
        [JsonProperty("penaltyBalanceAmt")]
        public Double PenaltyBalanceAmount { get; set; }
        [JsonProperty("noticeDt")]
        public String NoticeDate { get; set; }
        [JsonProperty("levyInd")]
        public Boolean LevyInd { get; set; }
        [JsonProperty("jeopardyInd")]
        public Boolean JeopardyInd { get; set; }
        [JsonProperty("noticePenaltyAmt")]
        public Double NoticePenaltyAmount { get; set; }
        [JsonProperty("totalAmt")]
        public Double TotalAmount { get; set; }
        [JsonProperty("transactionDsc")]
        public String TransactionDescription { get; set; }
        /// <summary>
        /// The key computeThoughDt is shared with the FTF row and must keep this exact spelling to
        /// bind.
        /// </summary>
        [JsonProperty("computeThoughDt")]
        public String ComputeThroughDate { get; set; }
        /// <summary>
        /// SectionCode and SubSectionCode are both plain ints, and nothing here ties one to the
        /// other.
        /// </summary>
        [JsonProperty("subsectionCd")]
        public int SubSectionCode { get; set; }
        [JsonProperty("transactionCd")]
        public int TransactionCode { get; set; }
        [JsonProperty("transactionDt")]
        public String TransactionDate { get; set; }
        [JsonProperty("suspensionStartDt")]
        public String SuspensionStartDate { get; set; }
        [JsonProperty("adjustedDt")]
        public String AdjustedDate { get; set; }
        [JsonProperty("timestampTxt")]
        public String TimestampText { get; set; }
        /// <summary>
        /// Kept as a string, unlike the Boolean levy and jeopardy flags, so its values are not
        /// limited to true or false.
        /// </summary>
        [JsonProperty("bankruptcyInd")]
        public String BankruptcyInd { get; set; }
        [JsonProperty("softwareReleaseNum")]
        public String SoftwareReleaseNum { get; set; }
        [JsonProperty("suspendedInd")]
        public String SuspendedInd { get; set; }
        [JsonProperty("reportLinkNum")]
        public int ReportLinkNumber { get; set; }
    }
}
