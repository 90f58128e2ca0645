/*
 * One row of the estimated-tax installment report, filled and read by Json.NET through the
 * camel-case keys in the attributes. Dates travel as plain strings and are never parsed here, so
 * any format checks happen in whatever code fills or reads them. Amounts and the rate are Double,
 * and indicators are int, not Boolean or string as in the FTF and FTP row types. If a key is
 * missing on deserialisation, the int and Double properties keep their default of 0 and the
 * strings stay null.
 */
using Newtonsoft.Json;
using System;
namespace PICalcService.Core.Responses
{
    public class ReportEstIndDataResponse
    {        
        [JsonProperty("header1Txt")]
        public String Header1Text {get; set;}
        [JsonProperty("header2Txt")]
        public String Header2Text {get; set;}
        [JsonProperty("installPrd")]
        public int InstallPeriod { get; set; }
        /// <summary>
        /// This indicator is an int, so a missing key reads as 0, not as false or null.
        /// </summary>
        [JsonProperty("firstInstallPrdInd")]
        public int FirstInstallPeriodInd { get; set; }
        [JsonProperty("installPrdDueDt")]
        public String InstallPeriodDueDate { get; set; }
        /// <summary>
        /// Money is held in binary floating point, so a sum of these amounts can differ from an
        /// exact decimal total in its last digits.
        /// </summary>
        [JsonProperty("installPrdDueAmt")]
        public Double InstallPeriodAmountDue { get; set; }
        [JsonProperty("paymentAppDt")]
        public String PaymentAppliedDate { get; set; }
        [JsonProperty("paymentMonthNum")]
        public int PaymentMonth { get; set; }
        [JsonProperty("nextPaymentNum")]
        public int NextPayment { get; set; }
        [JsonProperty("paymentAppAmt")]
        public Double PaymentAmountApplied { get; set; }
        [JsonProperty("quarterStartDt")]
        public String QuarterStartDate { get; set; }
        [JsonProperty("quarterEndDt")]
        public String QuarterEndDate { get; set; }
        [JsonProperty("calcStartDt")]
        public String CalcPeriodStartDate { get; set; }
        [JsonProperty("calcEndDt")]
        public String CalcPeriodEndDate { get; set; }
        [JsonProperty("daysInYearNum")]
        public int DaysInYear { get; set; }
        [JsonProperty("daysInQuarterNum")]
        public int DaysInQuarter { get; set; }
        [JsonProperty("interestRt")]
        public Double InterestRate { get; set; }
        [JsonProperty("computedPenaltyAmt")]
        public Double ComputedPenaltyAmount { get; set; }
        /// <summary>
        /// The wire key is formYr while the property is FromYear; JSON always carries the
        /// attribute's key, whatever the property is called.
        /// </summary>
        [JsonProperty("formYr")]
        public int FromYear { get; set; }
        [JsonProperty("transactionCd")]
        public int TransactionCode { get; set; }
        [JsonProperty("transactionDt")]
        public String TransactionDate { get; set; }
        [JsonProperty("penaltyAdjAmt")]
        public Double PenaltyAdjustmentAmount { get; set; }
        [JsonProperty("suspensionStartDt")]
        public String SuspensionStartDate { get; set; }
        [JsonProperty("adjustedDt")]
        public String AdjustedDate { get; set; }
        [JsonProperty("transactionDsc")]
        public String TransactionDescription { get; set; }
        [JsonProperty("softwareReleaseNum")]
        public String SoftwareReleaseNum { get; set; }
        [JsonProperty("farmerInd")]
        public int FarmerIndicator { get; set; }
        /// <summary>
        /// ReportLinkNumber also appears on the FTF and FTP row types, so one int can tag rows of
        /// different report kinds.
        /// </summary>
        [JsonProperty("reportLinkNum")]
        public int ReportLinkNumber { get; set; }        
    }
}
