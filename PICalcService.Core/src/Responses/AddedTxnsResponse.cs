/*
 * Carries one added-transaction record in a response; Newtonsoft.Json reads and writes each
 * property under its JsonProperty key, e.g. TransactionCode as transactionCd, and keeps the dates
 * as plain strings.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Responses
{
    public class AddedTxnsResponse
    {
        [JsonProperty("resultId")]
        public string ResultId { get; set; }

        [JsonProperty("transactionCd")]
        public int TransactionCode { get; set; }

        [JsonProperty("taxPenaltyAmt")]
        public double TaxPenaltyAmount { get; set; }

        [JsonProperty("transactionDt")]
        public string TransactionDate { get; set; }

        [JsonProperty("suspensionStartDt")]
        public string SuspensionStartDate { get; set; }

        [JsonProperty("adjustmentSuspEndDt")]
        public string AdjustmentSuspensionEndDate { get; set; }
    }
}
