/*
 * A plain data row with no logic: Newtonsoft.Json writes each property under the key in its
 * JsonProperty attribute, so the C# names can change freely but the keys form the response
 * contract. Dates and texts are strings passed through unchecked, while codes, amounts and rates
 * are non-nullable numbers.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Responses
{
    /// <summary>
    /// One row of the fraud and accuracy penalty report.
    /// </summary>
    public class ReportFraudAccuracyDataResponse
    {
        [JsonProperty("reportLinkNum")]
        public int ReportLinkNumber { get; set; }

        /// <summary>
        /// PenaltyCode, PenaltyNumber and SectionCode are non-nullable ints, so a row with no value
        /// still serializes the key with 0 rather than null or leaving it out.
        /// </summary>
        [JsonProperty("penaltyCd")]
        public int PenaltyCode { get; set; }

        [JsonProperty("penaltyNum")]
        public int PenaltyNumber { get; set; }

        [JsonProperty("sectionCd")]
        public int SectionCode { get; set; }

        [JsonProperty("header1Txt")]
        public string Header1Text { get; set; }

        [JsonProperty("header2Txt")]
        public string Header2Text { get; set; }

        /// <summary>
        /// This key starts with a capital letter, unlike the others; clients match it
        /// case-sensitively.
        /// </summary>
        [JsonProperty("ReturnDueDt")]
        public string ReturnDueDate { get; set; }

        /// <summary>
        /// Like the other date fields this is free text; DateValidator is not applied to it, so any
        /// format passes through.
        /// </summary>
        [JsonProperty("withExtReturnDueDt")]
        public string WithExtReturnDueDate { get; set; }

        [JsonProperty("noticeDt")]
        public string NoticeDate { get; set; }

        /// <summary>
        /// The key is spelled "computeThoughDt" on the wire; renaming it changes the response
        /// contract.
        /// </summary>
        [JsonProperty("computeThoughDt")]
        public string ComputeThroughDate { get; set; }

        [JsonProperty("taxAssessmentDt")]
        public string TaxAssessmentDate { get; set; }

        /// <summary>
        /// Rates and amounts are double, so a value such as 0.1 is a binary approximation; round
        /// before comparing or formatting totals.
        /// </summary>
        [JsonProperty("penaltyRt")]
        public double PenaltyRate { get; set; }

        [JsonProperty("adjustmentTotalAmt")]
        public double AdjustmentTotalAmount { get; set; }

        [JsonProperty("totalTaxAmt")]
        public double TotalTaxAmount { get; set; }

        [JsonProperty("computedPenaltyAmt")]
        public double ComputedPenaltyAmount { get; set; }
        
        [JsonProperty("preInterestAmt")]
        public double PreInterestAmount { get; set; }

        [JsonProperty("postInterestAmt")]
        public double PostInterestAmount { get; set;}

        [JsonProperty("interestRt")]
        public double InterestRate { get; set; }

        [JsonProperty("compInterestAmt")]
        public double CompInterestAmount { get; set; }

        [JsonProperty("penaltyResultAmt")]
        public double PenaltyResultAmount { get; set; }

        [JsonProperty("transactionCd")]
        public int TransactionCode { get; set; }

        /// <summary>
        /// transactionDt and transactionDsc are the same keys Report490DataResponse uses for its
        /// transaction date and description.
        /// </summary>
        [JsonProperty("transactionDt")]
        public string TransactionDate { get; set;  }

        [JsonProperty("assessmentAmt")]
        public double AssessmentAmount { get; set; }

        [JsonProperty("transactionDsc")]
        public string TransactionDescription { get; set; } 

        [JsonProperty("suspensionStartDt")]
        public string SuspensionStartDate { get; set; }

        [JsonProperty("adjustedDt")]
        public string AdjustedDate { get; set; }

        /// <summary>
        /// Kept as text, so whatever timestamp format the row carries is sent as is.
        /// </summary>
        [JsonProperty("timestampTxt")]
        public string TimestampText { get; set; }

        /// <summary>
        /// A string, so release numbers keep any leading zeros or dots.
        /// </summary>
        [JsonProperty("softwareReleaseNum")]
        public string SoftwareReleaseNum { get; set; }
    }
}
