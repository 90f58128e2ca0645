/*
 * Pairs a result id with one report file; Json.NET writes the Byte[] as a base64 string under
 * reportNm.
 */
using Newtonsoft.Json;
using System;

namespace PICalcService.Core.Responses
{
    public class ReportsResponse
    {
        [JsonProperty("resultId")]
        public String ResultId { get; set; }
        [JsonProperty("reportNm")]
        public Byte[] Report { get; set; }
    }
}
