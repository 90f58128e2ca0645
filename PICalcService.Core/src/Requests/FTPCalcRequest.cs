/*
 * Binds an FTPCalc body: a penalty section, four 0/1 indicators, an assessment amount and date,
 * and a previously assessed amount. Every key but the last is Required. Because the indicators are
 * nullable ints, an omitted indicator arrives as null and fails validation instead of defaulting
 * to 0.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PICalcService.Core.Validators;
namespace PICalcService.Core.Requests
{
    public class FTPCalcRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCdv does not exist.")]
        public string PenSection { get; set; }

        /// <summary>
        /// The property names are shortened forms of the JSON keys (installAgreeInd becomes
        /// Instagr, bankruptcyInd becomes BankAgr). Clients send the JsonProperty string, not the
        /// property name.
        /// </summary>
        [JsonProperty("installAgreeInd")]
        [Required(ErrorMessage = "The installAgreeInd field is required.")]
        [Range(0, 1, ErrorMessage = "The installAgreeInd must be either 0 or 1.")]
        public int? Instagr { get; set; }

        [JsonProperty("fraudulentInd")]
        [Required(ErrorMessage = "The fraudulentInd field is required.")]
        [Range(0, 1, ErrorMessage = "The fraudulentInd must be either 0 or 1.")]
        public int? Fraud { get; set; }

        [JsonProperty("returnIncomeInd")]
        [Required(ErrorMessage = "The returnIncomeInd field is required.")]
        [Range(0, 1, ErrorMessage = "The returnIncomeInd must be either 0 or 1.")]
        public int? Incret { get; set; }

        [JsonProperty("bankruptcyInd")]
        [Required(ErrorMessage = "The bankruptcyInd field is required.")]
        [Range(0, 1, ErrorMessage = "The bankruptcyInd must be either 0 or 1.")]
        public int? BankAgr { get; set; }

        [JsonProperty("assessmentAmt")]
        [Required(ErrorMessage = "The assessmentAmt field is required.")]
        public double? AssessmentAmount { get; set; }

        [JsonProperty("assessmentDt")]
        [Required(ErrorMessage = "The assessmentDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string AssessmentDate { get; set; }

        /// <summary>
        /// This is a plain double with no Required, so an absent key yields 0.
        /// </summary>
        [JsonProperty("previouslyAssessedPenaltyAmt")]
        public double PreviouslyAssessedPenaltyAmount { get; set; }
    }
}
