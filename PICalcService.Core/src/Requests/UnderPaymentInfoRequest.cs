/*
 * Carries sixteen optional amounts as eight agreed/total pairs. No validation attributes apply, so
 * an omitted key stays null. UnderPaymentInfoResponse copies every property one for one in its
 * constructor. A property added here must also be declared there and assigned in that constructor,
 * or it never reaches the response.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Requests
{
    public class UnderPaymentInfoRequest
    {
        /// <summary>
        /// Each JSON key equals its property name except for the lowercase first letter.
        /// </summary>
        [JsonProperty("agreedExcl6662AAmt")]
        public double? AgreedExcl6662AAmt { get; set; }
        [JsonProperty("totalExcl6662AAmt")]
        public double? TotalExcl6662AAmt { get; set; }

        [JsonProperty("agreedNoPenaltyAmt")]
        public double? AgreedNoPenaltyAmt { get; set; }
        [JsonProperty("totalNoPenaltyAmt")]
        public double? TotalNoPenaltyAmt { get; set; }

        [JsonProperty("agreed20PctAmt")]
        public double? Agreed20PctAmt { get; set; }
        [JsonProperty("total20PctAmt")]
        public double? Total20PctAmt { get; set; }

        [JsonProperty("agreed40PctAmt")]
        public double? Agreed40PctAmt { get; set; }
        [JsonProperty("total40PctAmt")]
        public double? Total40PctAmt { get; set; }

        [JsonProperty("agreed75PctAmt")]
        public double? Agreed75PctAmt { get; set; }
        [JsonProperty("total75PctAmt")]
        public double? Total75PctAmt { get; set; }

        [JsonProperty("agreed6662AAmt")]
        public double? Agreed6662AAmt { get; set; }
        [JsonProperty("total6662AAmt")]
        public double? Total6662AAmt { get; set; }

        [JsonProperty("agreedCurrentTaxAmt")]
        public double? AgreedCurrentTaxAmt { get; set; }
        [JsonProperty("totalCurrentTaxAmt")]
        public double? TotalCurrentTaxAmt { get; set; }

        [JsonProperty("agreedPriorYearTaxAmt")]
        public double? AgreedPriorYearTaxAmt { get; set; }
        [JsonProperty("totalPriorYearTaxAmt")]
        public double? TotalPriorYearTaxAmt { get; set; }
    }
}
