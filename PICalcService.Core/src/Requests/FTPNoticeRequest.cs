/*
 * Binds an FTPNotice body of five required keys: penalty section, assessment date, two 0/1
 * indicators and a total amount. The nullable types let Required catch a missing key, which Range
 * alone would accept as null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PICalcService.Core.Validators;
namespace PICalcService.Core.Requests
{
    public class FTPNoticeRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCdv does not exist.")]
        public string PenSection { get; set; }

        [JsonProperty("assessmentDt")]
        [Required(ErrorMessage = "The assessmentDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string AssessmentDate { get; set; }

        /// <summary>
        /// Range bounds are inclusive: 0 and 1 pass, and 2 or -1 fail.
        /// </summary>
        [JsonProperty("levyInd")]
        [Required(ErrorMessage = "The levyInd field is required.")]
        [Range(0, 1, ErrorMessage = "The levyInd must be either 0 or 1.")]
        public int? LevyInd { get; set; }

        [JsonProperty("jeopardyInd")]
        [Required(ErrorMessage = "The jeopardyInd field is required.")]
        [Range(0, 1, ErrorMessage = "The jeopardyInd must be either 0 or 1.")]
        public int? JeopardyInd { get; set; }

        /// <summary>
        /// Only presence is checked, so zero and negative totals pass.
        /// </summary>
        [JsonProperty("totalAmt")]
        [Required(ErrorMessage = "The totalAmt field is required.")]
        public double? TotalAmount { get; set; }
    }
}
