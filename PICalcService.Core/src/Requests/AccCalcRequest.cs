/*
 * Binds a penalty calculation body: Newtonsoft maps each key named in JsonProperty onto its
 * property, and the DataAnnotations attributes decide which bodies are rejected. Four keys are
 * required, and the three amounts after them are optional.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PICalcService.Core.Validators;
namespace PICalcService.Core.Requests
{
    public class AccCalcRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCd does not exist.")]
        public string PenSection { get; set; }

        [JsonProperty("penaltyRt")]
        [Required(ErrorMessage = "The penaltyRt field is required.")]
        public double? PenRate { get; set; }

        [JsonProperty("assessmentAmt")]
        [Required(ErrorMessage = "The assessmentAmt field is required.")]
        public double? AssessmentAmount { get; set; }

        [JsonProperty("assessmentDt")]
        [Required(ErrorMessage = "The assessmentDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string AssessmentDate { get; set; }

        /// <summary>
        /// This is a non-nullable double with no Required, so an omitted
        /// previouslyAssessedPenaltyAmt deserializes as 0 instead of failing validation.
        /// </summary>
        [JsonProperty("previouslyAssessedPenaltyAmt")]
        public double PreviouslyAssessedPenaltyAmount { get; set; }

        /// <summary>
        /// This is optional and nullable, so an absent key leaves null here.
        /// </summary>
        [JsonProperty("totalFrozenRefundAmt")]
        public double? TotalFrozenRefundAmt { get; set; }

        [JsonProperty("adjustmentNotPenalizedAmt")]
        public double? AdjustmentNotPenalizedAmt { get; set; }
    }
}
