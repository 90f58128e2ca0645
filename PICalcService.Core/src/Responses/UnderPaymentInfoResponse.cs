/*
 * Returns the underpayment amounts in the same shape they arrived in. The sixteen properties and
 * their JSON keys mirror UnderPaymentInfoRequest, and the constructor copies each request value
 * across unchanged, so a null amount stays null. The Requests namespace import is there for that
 * constructor parameter.
 */
using Newtonsoft.Json;
using PICalcService.Core.Requests;

namespace PICalcService.Core.Responses
{
    public class UnderPaymentInfoResponse
    {
        /// <summary>
        /// Each key string must stay identical to the matching one in the request, since both
        /// classes describe the same JSON fields.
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

        /// <summary>
        /// The class declares no parameterless constructor, so callers must supply a request.
        /// Passing null throws NullReferenceException on the first property read.
        /// </summary>
        public UnderPaymentInfoResponse(UnderPaymentInfoRequest request)
        {
            // The assignments follow a different order from the declarations, so check both lists
            // when adding a pair. A property left out here causes no error; it just stays null in
            // every response.
            Agreed20PctAmt = request.Agreed20PctAmt;
            Agreed40PctAmt = request.Agreed40PctAmt;
            Agreed6662AAmt = request.Agreed6662AAmt;
            Agreed75PctAmt = request.Agreed75PctAmt;
            AgreedExcl6662AAmt = request.AgreedExcl6662AAmt;
            AgreedNoPenaltyAmt = request.AgreedNoPenaltyAmt;
            Total20PctAmt = request.Total20PctAmt;
            Total40PctAmt = request.Total40PctAmt;
            Total6662AAmt = request.Total6662AAmt;
            Total75PctAmt = request.Total75PctAmt;
            TotalExcl6662AAmt = request.TotalExcl6662AAmt;
            TotalNoPenaltyAmt = request.TotalNoPenaltyAmt;
            AgreedCurrentTaxAmt = request.AgreedCurrentTaxAmt;
            TotalCurrentTaxAmt = request.TotalCurrentTaxAmt;
            AgreedPriorYearTaxAmt = request.AgreedPriorYearTaxAmt;
            TotalPriorYearTaxAmt = request.TotalPriorYearTaxAmt;
        }
    }
}
