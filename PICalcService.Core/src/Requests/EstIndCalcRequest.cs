/*
 * Binds an EstIndCalc body in which five keys are required: penaltySectionCd, currYearTaxAmt,
 * priorYearReturnInd, priorYearTaxAmt and previouslyAssessedPenaltyAmt. The other 0/1 indicators
 * use Range alone, which passes null. An omitted agiExceedsInd or deathInd therefore stays null
 * and is valid, while a value of 2 is rejected. The remaining amounts and the month count have no
 * checks.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PICalcService.Core.Validators;

namespace PICalcService.Core.Requests
{
    public class EstIndCalcRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCd does not exist.")]
        public string PenSection { get; set; }

        /// <summary>
        /// Unlike the dates in the other requests, assessmentDt has no Required or DateValidator
        /// check, so any string or null passes validation.
        /// </summary>
        [JsonProperty("assessmentDt")]
        public string AssDate { get; set; }

        /// <summary>
        /// This maps currYearTaxAmt, and despite its name the property holds an amount, not a year.
        /// </summary>
        [JsonProperty("currYearTaxAmt")]
        [Required(ErrorMessage = "The currYearTaxAmt field is required.")]
        public double? CurrentTaxYear { get; set; }

        [JsonProperty("agiExceedsInd")]
        [Range(0, 1, ErrorMessage = "The agiExceedsInd must be either 0 or 1.")]
        public int? AgiExceeds { get; set; }

        /// <summary>
        /// Among the indicators, only this one must be present as well as be 0 or 1.
        /// </summary>
        [JsonProperty("priorYearReturnInd")]
        [Required(ErrorMessage = "The priorYearReturnInd field is required.")]
        [Range(0, 1, ErrorMessage = "The priorYearReturnInd must be either 0 or 1.")]
        public int? PriorYearReturn { get; set; }

        [JsonProperty("marriedFillingSeperateInd")]
        [Range(0, 1, ErrorMessage = "The marriedFillingSeperateInd must be either 0 or 1.")]
        public int? MarriedFillingSeperate { get; set; }

        [JsonProperty("nrAlienInd")]
        [Range(0, 1, ErrorMessage = "The nrAlienInd must be either 0 or 1.")]
        public int? NRAlien { get; set; }

        [JsonProperty("deathInd")]
        [Range(0, 1, ErrorMessage = "The deathInd must be either 0 or 1.")]
        public int? Dead { get; set; }

        /// <summary>
        /// This is free text with no format check, and nothing here ties it to deathInd.
        /// </summary>
        [JsonProperty("deathDt")]
        public string DeathDt { get; set; }

        [JsonProperty("priorYearTaxAmt")]
        [Required(ErrorMessage = "The priorYearTaxAmt field is required.")]
        public double? PriorYearTaxAmount { get; set; }

        /// <summary>
        /// There is no Range, so zero or negative month counts pass validation.
        /// </summary>
        [JsonProperty("monthsInPeriodNum")]
        public int? MonthsInPeriod { get; set; }

        [JsonProperty("agricultureInd")]
        [Range(0, 1, ErrorMessage = "The agricultureInd must be either 0 or 1.")]
        public int? Agriculture { get; set; }

        [JsonProperty("joinReturnInd")]
        [Range(0, 1, ErrorMessage = "The joinReturnInd must be either 0 or 1.")]
        public int? JoinReturn { get; set; }

        [JsonProperty("otherTaxAmt")]
        public double? OtherTaxAmount { get; set; }

        [JsonProperty("earnedIncomeCreditAmt")]
        public double? EarnedIncomeCreditAmount { get; set; }

        [JsonProperty("childTaxCreditAmt")]
        public double? ChildTaxCreditAmount { get; set; }

        [JsonProperty("fuelTaxCreditAmt")]
        public double? FuelTaxCreditAmount { get; set; }

        [JsonProperty("healthInsuranceAmt")]
        public double? HealthInsuranceAmount { get; set; }

        /// <summary>
        /// This is nullable and Required, so unlike in AccCalcRequest an omitted value fails
        /// validation instead of becoming 0.
        /// </summary>
        [JsonProperty("previouslyAssessedPenaltyAmt")]
        [Required(ErrorMessage = "The previouslyAssessedPenaltyAmt field is required.")]
        public double? PreviouslyAssessedPenaltyAmount { get; set; }
    }
}
