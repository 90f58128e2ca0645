/*
 * Response holding eight optional amounts for previously assessed and net figures, each copied
 * from an FTP_FTFInfoRequest of the same shape. The values are double?, so a null in the request
 * stays null, and Newtonsoft.Json writes it as null under the key in the JsonProperty attribute.
 */
using Newtonsoft.Json;
using PICalcService.Core.Requests;

namespace PICalcService.Core.Responses
{
    public class FTP_FTFInfoResponse
    {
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
        public double? TotalNetFtpAmt { get; set;  }

        [JsonProperty("agreedNetFtfAmt")]
        public double? AgreedNetFtfAmt { get; set; }

        [JsonProperty("totalNetFtfAmt")]
        public double? TotalNetFtfAmt { get; set; }

        /// <summary>
        /// Each of the eight properties is copied unchanged from the request and nothing is
        /// computed here. A null request throws at the first read. The class has no parameterless
        /// constructor.
        /// </summary>
        public FTP_FTFInfoResponse(FTP_FTFInfoRequest request) 
        { 
            this.AgreedNetFtfAmt = request.AgreedNetFtfAmt;
            this.AgreedNetFtpAmt = request.AgreedNetFtpAmt;
            this.AgreedPreviouslyAssessedAmt = request.AgreedPreviouslyAssessedAmt;
            this.TotalNetFtfAmt = request.TotalNetFtfAmt;
            this.TotalNetFtpAmt = request.TotalNetFtpAmt;
            this.TotalPreviouslyAssessedAmt = request.TotalPreviouslyAssessedAmt;
            this.AgreedPreviouslyAssessedFtfAmt = request.AgreedPreviouslyAssessedFtfAmt;
            this.TotalPreviouslyAssessedFtfAmt = request.TotalPreviouslyAssessedFtfAmt;
        }
    }
}
