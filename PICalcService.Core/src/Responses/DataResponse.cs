/*
 * A Json.NET payload object that gathers what one calculation returns: two identifier strings,
 * main and added-transaction rows, report files and headers, one row set per report kind,
 * underpayment details and estimated-tax installment rows. Each JsonProperty attribute fixes the
 * wire key, so a property can be renamed freely, but changing an attribute string changes the JSON
 * contract.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PICalcService.Core.Responses
{
    public class DataResponse
    {
        [JsonProperty("SEID")]
        public String SEID { get; set; }
        [JsonProperty("AgreedCd")]
        public String AgreedCd { get; set; }
        [JsonProperty("MainRes")]
        public IEnumerable<MainResponse> MainResponse { get; set; }
        [JsonProperty("AddedTxns")]
        public IEnumerable<AddedTxnsResponse> AddedTxns { get; set; }
        [JsonProperty("Reports")]
        public IEnumerable<ReportsResponse> Reports { get; set; }
        [JsonProperty("RepHeaders")]
        public IEnumerable<ReportHeaderResponse> ReportHeaders { get; set; }
        /// <summary>
        /// The key starts with a digit and so cannot be a C# identifier; the attribute is the only
        /// link between "490_RepData" and Report490Data.
        /// </summary>
        [JsonProperty("490_RepData")]
        public IEnumerable<Report490DataResponse> Report490Data { get; set; }
        [JsonProperty("FTFA1_RepData")]
        public IEnumerable<ReportFTFDataResponse> ReportFTFA1Data { get; set; }
        /// <summary>
        /// FTPA2 and FTPA3 rows share ReportFTPDataResponse and differ only by their JSON key.
        /// </summary>
        [JsonProperty("FTPA2_RepData")]
        public IEnumerable<ReportFTPDataResponse> ReportFTPA2Data { get; set; }
        [JsonProperty("FTPA3_RepData")]
        public IEnumerable<ReportFTPDataResponse> ReportFTPA3Data { get; set; }
        [JsonProperty("FraudAcc_RepData")]
        public IEnumerable<ReportFraudAccuracyDataResponse> ReportFraudAccData { get; set; }
        [JsonProperty("EstInd_RepData")]
        public IEnumerable<ReportEstIndDataResponse> ReportEstIndData { get; set; }
        /// <summary>
        /// Unlike its neighbours, this is a single object rather than a collection, and its key
        /// begins in lower case.
        /// </summary>
        [JsonProperty("underPaymentInfo")]
        public UnderPaymentInfoResponse UnderPaymentInfo { get; set; }
        [JsonProperty("EstInd_RepInstallments")]
        public IEnumerable<EstIndRepInstallmentsResponse> EstInd_RepInstallments { get; set; }
    }
}
