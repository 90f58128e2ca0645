/*
 * Holds one installment row of a response. Newtonsoft.Json maps each property to the key in its
 * JsonProperty attribute, so renaming a C# property leaves the JSON unchanged, while changing a
 * key changes it.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Responses
{
    public class EstIndRepInstallmentsResponse
    {
        [JsonProperty("columnId")]
        public string ColumnId { get; set; }

        /// <summary>
        /// The due date is a plain string, so no date format is checked or converted here.
        /// </summary>
        [JsonProperty("installPrdDueDt")]
        public string InstallPrdDueDt {  get; set; }

        /// <summary>
        /// The amounts are non-nullable doubles, so an absent key leaves 0.
        /// </summary>
        [JsonProperty("installPrdDueAmt")]
        public double InstallPrdDueAmt { get; set; }

        [JsonProperty("estTaxPaidWithAmt")]
        public double EstTaxPaidWith { get; set; }

        [JsonProperty("estTaxPaidAmt")]
        public double EstTaxPaid { get; set; }

        [JsonProperty("creditElectTransferAmt")]
        public double CredElectTransfers { get; set; }

        [JsonProperty("withholdingsPaidAmt")]
        public double WithholdingsPaid { get; set; }

        [JsonProperty("line12Amt")]
        public double Line12Amt { get; set; }

        [JsonProperty("line13Amt")]
        public double Line13Amt { get; set; }

        [JsonProperty("line14Amt")]
        public double Line14Amt { get; set; }

        [JsonProperty("line15Amt")]
        public double Line15Amt { get; set; }

        [JsonProperty("line16Amt")]
        public double Line16Amt { get; set; }

        [JsonProperty("underpaymentAmt")]
        public double UnderpayAmt { get; set; }

        [JsonProperty("overpayementAmt")]
        public double OverpayAmt { get; set; }

        [JsonProperty("paymentsAfterLastInstPrdAmt")]
        public double PmtsAfterLastPer { get; set; }

    }
}
