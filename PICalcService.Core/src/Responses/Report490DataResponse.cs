/*
 * Carries one row of report data in a response: transaction, suspension and adjustment dates,
 * amounts, interest figures, comments and ordering codes. Newtonsoft.Json uses each JsonProperty
 * key, e.g. PrincipalAmount as principalAmt.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Responses
{
    public class Report490DataResponse
    {
        /// <summary>
        /// The dates are plain strings, so nothing in this class parses them or enforces a format.
        /// </summary>
        [JsonProperty("transactionDt")]
        public string TransactionDate { get; set; } 

        [JsonProperty("suspensionDt")]
        public string SuspensionDate { get; set; }

        [JsonProperty("adjustmentDt")]
        public string AdjustmentDate { get; set; }

        [JsonProperty("transactionDsc")]
        public string TransactionDescription { get; set; } 

        /// <summary>
        /// Amounts are non-nullable doubles and the codes and numbers are non-nullable ints, so
        /// unset values serialize as 0 rather than being left out.
        /// </summary>
        [JsonProperty("suspensionAmt")]
        public double SuspensionAmount { get; set; } 

        [JsonProperty("principalAmt")]
        public double PrincipalAmount { get; set; } 

        [JsonProperty("balanceAmt")]
        public double BalanceAmount { get; set; } 

        [JsonProperty("referenceNum")]
        public int ReferenceNumber { get; set; }

        [JsonProperty("startDt")]
        public string StartDate { get; set; }

        [JsonProperty("endDt")]
        public string EndDate { get; set; }

        [JsonProperty("interestComputedOnAmt")]
        public double InterestComputedOnAmount { get; set; }

        [JsonProperty("interestFactorAmt")]
        public double InterestFactorAmount { get; set; }

        [JsonProperty("computedInterestAmt")]
        public double ComputedInterestAmount { get; set; }

        [JsonProperty("abbreviatedCommentTxt")]
        public string AbbreviatedCommentText { get; set; }

        [JsonProperty("commentTxt")]
        public string CommentText { get; set; }

        [JsonProperty("xrefInfoTxt")]
        public string XRefInfoText { get; set; }

        [JsonProperty("sectionCd")]
        public int SectionCode { get; set; }

        [JsonProperty("sortCd")]
        public int SortCode { get; set; }

        /// <summary>
        /// As a bool, an unset indicator is written as false.
        /// </summary>
        [JsonProperty("printBalanceInd")]
        public bool PrintBalanceInd { get; set; } 

        [JsonProperty("interestEffectiveDt")]
        public string InterestEffectiveDate { get; set; }

        [JsonProperty("reportLinkNum")]
        public int ReportLinkNumber { get; set; }
    }
}
