using Newtonsoft.Json;
using PICalcService.Core.Validators;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PICalcService.Core.Requests
{
    /// <summary>
    /// Incoming calculation request whose attributes are checked by data annotations before use.
    /// AgreedCd must be exactly "Total" or "Agreed"; the regex anchors reject any other casing,
    /// spacing or the single letters named in the comment below. SEID may be empty or exactly five
    /// characters.
    /// </summary>
    public class PICalcRequest
    {
        /// <summary>
        /// Taxpayer Employee SEID
        /// </summary>
        [ExactLengthOrEmpty(5)]
        public string SEID { get; set; }

        /// <summary>
        /// 'A' for Agreed and 'T' for Total
        /// </summary>
        [Required(ErrorMessage = "The field AgreedCd is required.")]
        [RegularExpression("^(Total|Agreed)$", ErrorMessage = "The AgreedCd must be 'Total' or 'Agreed'.")]
        public string AgreedCd { get; set; }

        /// <summary>
        /// General information about the Tax
        /// </summary>
        [Required(ErrorMessage = "The field CalcInfo is required.")]
        public CalcInfoRequest CalcInfo { get; set; }

        /// <summary>
        /// Information about Penalty Details
        /// </summary>
        [PenaltyCodeSubset]
        [PenaltyExistData]
        public IEnumerable<PenMainRequest> PenMain { get; set; }

        /// <summary>
        /// Calculated Information about Failure to Pay
        /// </summary>
        [PenaltyFTPA3Notice]
        public IEnumerable<FTPCalcRequest> FTP_Calc { get; set; }

        /// <summary>
        /// Notice of Failure to Pay
        /// </summary>
        public IEnumerable<FTPNoticeRequest> FTP_Not { get; set; }

        /// <summary>
        /// Agreements for Failure to Pay
        /// </summary>
        public IEnumerable<FTPAgreementsRequest> FTP_Agreements { get; set; }

        /// <summary>
        /// Calculated Information about Accuracy
        /// </summary>
        public IEnumerable<AccCalcRequest> Acc_Calc { get; set; }

        /// <summary>
        /// Calculated Information about Estimated Individual Tax
        /// </summary>
        public EstIndCalcRequest EstInd_Calc { get; set; }

        /// <summary>
        /// Under Payment Information Request
        /// </summary>
        [JsonProperty("underPaymentInfo")]
        public UnderPaymentInfoRequest UnderPaymentInfo { get; set; }
    }
}
