/*
 * Binds a body holding only penaltySectionCd, which must be present, non-blank and accepted by
 * PenSectionExists.
 */
using Newtonsoft.Json;
using PICalcService.Core.Validators;
using System.ComponentModel.DataAnnotations;

namespace PICalcService.Core.Requests
{
    public class PenMainRequest
    {
        [JsonProperty("penaltySectionCd")]
        [Required(ErrorMessage = "The penaltySectionCd field is required.")]
        [PenSectionExists(ErrorMessage = "The specified penaltySectionCd does not exist.")]
        public string PenSection { get; set; }

    }
}
