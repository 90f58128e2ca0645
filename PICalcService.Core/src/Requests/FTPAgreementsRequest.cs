/*
 * Binds an FTPAgreements body of four required keys: a penalty section code, a penalty type code,
 * and a start and an end date, each date checked with DateValidator.IsValidDate.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PICalcService.Core.Validators;
namespace PICalcService.Core.Requests
{
    public class FTPAgreementsRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCdv does not exist.")]
        public string PenSection { get; set; }

        /// <summary>
        /// The range is inclusive, so 1 through 4 pass. A missing key leaves null, which Required
        /// rejects.
        /// </summary>
        [JsonProperty("penaltyTypeCd")]
        [Required(ErrorMessage = "The penaltyTypeCd field is required.")]
        [Range(1, 4, ErrorMessage = "The penaltyTypeCd must be between 1 and 4.")]
        public int? PenaltyTypeCd { get; set; }

        [JsonProperty("startDt")]
        [Required(ErrorMessage = "The startDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string StartDate { get; set; }

        [JsonProperty("endDt")]
        [Required(ErrorMessage = "The endDt field is required.")]
        [CustomValidation(typeof(DateValidator), "IsValidDate")]
        public string EndDate { get; set; }
    }
}
