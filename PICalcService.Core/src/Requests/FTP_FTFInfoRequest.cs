/*
 * Carries eight optional amounts in agreed/total pairs for previously assessed and net FTP and FTF
 * values. No validation attributes apply, so any absent key stays null.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Requests
{
    public class FTP_FTFInfoRequest
    {
        /// <summary>
        /// The first two properties leave Ftp out of their names, while their JSON keys keep it, as
        /// in agreedPreviouslyAssessedFtpAmt.
        /// </summary>
        [JsonProperty("agreedPreviouslyAssessedFtpAmt")]
        public double? AgreedPreviouslyAssessedAmt { get; set; }
        [JsonProperty("totalPreviouslyAssessedFtpAmt")]
        public double? TotalPreviouslyAssessedAmt { get; set; }
        [JsonProperty("agreedPreviouslyAssessedFtfAmt")]
        public double? AgreedPreviouslyAssessedFtfAmt { get; set; }
        [JsonProperty("totalPreviouslyAssessedFtfAmt")]
        public double? TotalPreviouslyAssessedFtfAmt { get; set; }
        [JsonProperty("agreedNetFtpAmt")]
        public double? AgreedNetFtpAmt { get; set; }
        [JsonProperty("totalNetFtpAmt")]
        public double? TotalNetFtpAmt { get; set; }
        [JsonProperty("agreedNetFtfAmt")]
        public double? AgreedNetFtfAmt { get; set; }
        [JsonProperty("totalNetFtfAmt")]
        public double? TotalNetFtfAmt { get; set; }
    }
}
