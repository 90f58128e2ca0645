/*
 * Maps one top-level result of a reply to the JSON row that DataResponse lists under "MainRes"; it
 * holds only property-to-key mappings.
 */
using Newtonsoft.Json;
using System;

namespace PICalcService.Core.Responses
{
    /// <summary>
    /// Summary amounts for one calculation result, keyed by resultId.
    /// </summary>
    public class MainResponse
    {
        /// <summary>
        /// ReportsResponse rows carry the same resultId key, which lets a client pair these amounts
        /// with the report bytes.
        /// </summary>
        [JsonProperty("resultId")]
        public String ResultId { get; set; }
        /// <summary>
        /// An amount never set still serializes as 0, indistinguishable from a real zero.
        /// </summary>
        [JsonProperty("interestPenaltyAmt")]
        public Double InterestPenaltyAmt { get; set; }
        [JsonProperty("subjectPenaltyAmt")]
        public Double SubjectPenaltyAmt { get; set; }
        [JsonProperty("previouslyAssessedPenaltyAmt")]
        public Double PreviouslyAssessedPenaltyAmt { get; set; }
        [JsonProperty("totalFrozenRefundAmt")]
        public Double TotalFrozenRefundAmt { get; set; }
        [JsonProperty("adjustmentNotPenalizedAmt")]
        public Double AdjustmentNotPenalizedAmt { get; set; }
    }
}
