/*
 * Binds the main calculation request: fifteen required keys and one optional list. Short JSON
 * names map onto longer property names (mftCd to TaxTypeCode, taxDt to EffectiveDate), so the
 * JsonProperty string is the wire contract and renaming a property does not change it. Required
 * rejects null, and for strings also empty or whitespace-only text. Range and RegularExpression
 * let null through, which is why each constrained field here also carries Required.
 */
using Newtonsoft.Json;
using PICalcService.Core.Validators;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PICalcService.Core.Requests
{
    public class CalcInfoRequest
    {
        /// <summary>
        /// The pattern must cover the whole value: "123456789" passes, while "123-45-6789" or an
        /// eight-digit value fails.
        /// </summary>
        [JsonProperty("tin")]
        [Required(ErrorMessage = "The tin field is required.")]
        [RegularExpression(@"^\d{9}$", ErrorMessage = "The tin must be in the format 999999999.")]
        public string Tin { get; set; }

        [JsonProperty("mftCd")]
        [Required(ErrorMessage = "The mftCd field is required.")]
        [TaxTypeExists(ErrorMessage = "The specified tax type does not exist.")]
        public int? TaxTypeCode { get; set; }

        /// <summary>
        /// Range bounds are inclusive, so 1900 and 2100 pass and 2101 fails.
        /// </summary>
        [JsonProperty("taxYr")]
        [Required(ErrorMessage = "The taxYr field is required.")]
        [Range(1900, 2100, ErrorMessage = "The taxYr must be a valid year between 1900 and 2100.")]
        public int? TaxYear { get; set; }

        [JsonProperty("taxMonthNum")]
        [Required(ErrorMessage = "The taxMonthNum field is required.")]
        [Range(1, 12, ErrorMessage = "The taxMonthNum must be a number from 1 to 12.")]
        public int? TaxMonth { get; set; }

        [JsonProperty("dueDt")]
        [Required(ErrorMessage = "The dueDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string DueDate { get; set; }

        /// <summary>
        /// Unlike the other dates here, this one is checked with IsValidDateAllowZero instead of
        /// IsValidDate.
        /// </summary>
        [JsonProperty("extendedDueDt")]
        [Required(ErrorMessage = "The extendedDueDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDateAllowZero")]
        public string ExtendedDueDate { get; set; }

        [JsonProperty("returnDt")]
        [Required(ErrorMessage = "The returnDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string ReturnReceivedDate { get; set; }

        [JsonProperty("reportDt")]
        [Required(ErrorMessage = "The reportDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string ReportDate { get; set; }

        [JsonProperty("runToDt")]
        [Required(ErrorMessage = "The runToDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string RunToDate { get; set; }

        [JsonProperty("taxAmt")]
        [Required(ErrorMessage = "The taxAmt field is required.")]
        public double? TaxAmt { get; set; }

        [JsonProperty("taxDt")]
        [Required(ErrorMessage = "The taxDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string EffectiveDate { get; set; }

        /// <summary>
        /// The range is inclusive: 290 through 309 pass, and 289 or 310 fail.
        /// </summary>
        [JsonProperty("transactionCd")]
        [Required(ErrorMessage = "The transactionCd field is required.")]
        [Range(290, 309, ErrorMessage = "The transactionCd must be between 290 and 309.")]
        public int? TranCode { get; set; }

        [JsonProperty("serverTxt")]
        [Required(ErrorMessage = "The serverTxt field is required.")]
        [ServerExists(ErrorMessage = "The specified serverTxt does not exist.")]
        public string Server { get; set; }

        [JsonProperty("responseReturnCd")]
        [Required(ErrorMessage = "The responseReturnCd field is required.")]
        [Range(1, 3, ErrorMessage = "The responseReturnCd must be between 1 and 3.")]
        public int? ReturnOption { get; set; }

        /// <summary>
        /// This has no validation attributes. When the key is absent the property stays null, so
        /// readers must handle null as well as an empty list.
        /// </summary>
        [JsonProperty("interestPenaltyCd")]
        public IEnumerable<string> InterestPenaltyCode { get; set; }

        /// <summary>
        /// Only 0 or 1 is accepted. A missing key leaves null, which Required rejects.
        /// </summary>
        [JsonProperty("useTranscriptInd")]
        [Required(ErrorMessage = "The useTranscriptInd field is required.")]
        [Range(0, 1, ErrorMessage = "The useTranscriptInd must be either 0 or 1.")]
        public int? UseTranscript { get; set; }
    }
}
