/*
 * Turns a ReportHeaderModel into the JSON header that DataResponse lists under "RepHeaders"; the
 * only constructor copies each model value into a property whose JsonProperty key is the name
 * clients read. FTF, FTP and estimated tax rows point back to a header through their own
 * reportLinkNum, which holds the value set here. Most values pass straight through; only RunToDate
 * and the three netting dates are turned into MM/dd/yyyy strings on the way. There is no
 * parameterless constructor, so every instance starts from a model.
 */
using System;
using Newtonsoft.Json;
using PICalcService.Core.Models;
namespace PICalcService.Core.Responses
{
    /// <summary>
    /// Header for one report, built only from a ReportHeaderModel; every date goes out as a string.
    /// </summary>
    public class ReportHeaderResponse
    {
        /// <summary>
        /// Join key for report rows; if two headers in one reply share a value, a client joining on
        /// it cannot tell which header a row belongs to.
        /// </summary>
        [JsonProperty("reportLinkNum")]
        public int ReportLinkNum { get; set; }
        /// <summary>
        /// A separate number from reportLinkNum; rows join on the link number, not on this one.
        /// </summary>
        [JsonProperty("reportNum")]
        public int ReportNum { get; set; }
        [JsonProperty("reportTitleTxt")]
        public String ReportTitleTxt { get; set; }
        [JsonProperty("moduleNum")]
        public int ModuleNum { get; set; }
        [JsonProperty("header1Txt")]
        public String Header1Text { get; set; }
        [JsonProperty("header2Txt")]
        public String Header2Text { get; set; }
        [JsonProperty("header3Txt")]
        public String Header3Text { get; set; }
        /// <summary>
        /// Sent as the string built in the constructor, not as a JSON date.
        /// </summary>
        [JsonProperty("runToDt")]
        public String RunToDate { get; set; }
        [JsonProperty("moduleNettingStatusTxt")]
        public String ModuleNettingStatusText { get; set; }
        [JsonProperty("runMethodTxt")]
        public String RunMethodText { get; set; }
        [JsonProperty("nettingMethodTxt")]
        public String NettingMethodText { get; set; }
        [JsonProperty("gattMethodTxt")]
        public String GattMethodText { get; set; }
        [JsonProperty("lcuMethodTxt")]
        public String LCUMethodText { get; set; }
        /// <summary>
        /// These three dates keep whatever format the model held, while RunToDate and the netting
        /// dates are MM/dd/yyyy, so a client cannot parse every header date with one pattern.
        /// </summary>
        [JsonProperty("gattDt")]
        public String GattDate { get; set; }
        [JsonProperty("lcuDt")]
        public String LCUDate { get; set; }
        [JsonProperty("lcu2Dt")]
        public String LCU2Date { get; set; }
        /// <summary>
        /// Boolean indicators serialize as true or false, unlike the String indicators on FTP rows.
        /// </summary>
        [JsonProperty("printHeaderInd")]
        public Boolean PrintHeaderInd { get; set; }
        [JsonProperty("corporateClientInd")]
        public Boolean CorporateClientInd { get; set; }
        [JsonProperty("consolidateErrorInd")]
        public Boolean ConsolidateErrorInd { get; set; }
        /// <summary>
        /// Copied as is from the model, with no formatting applied.
        /// </summary>
        [JsonProperty("reportFooterTS")]
        public String ReportFooterTS { get; set; }
        /// <summary>
        /// An empty string here means the model held DateTime.MinValue, so a client should test for
        /// "" before parsing.
        /// </summary>
        [JsonProperty("nettingOverpayDt")]
        public String NettingOverpayDate { get; set; }
        [JsonProperty("nettingUnderpayDt")]
        public String NettingUnderpayDate { get; set; }
        [JsonProperty("nettingSuspensionDt")]
        public String NettingSuspensionDate { get; set; }
        [JsonProperty("commentsInd")]
        public Boolean CommentsInd { get; set; }
        /// <summary>
        /// Amounts are Double, so sums can pick up binary rounding error: 0.1 + 0.2 gives
        /// 0.30000000000000004, and clients totalling them should round.
        /// </summary>
        [JsonProperty("revisedTotalAmt")]
        public Double RevisedTotalAmount { get; set; }
        [JsonProperty("transcriptTotalAmt")]
        public Double TranscriptTotalAmount { get; set; }
        [JsonProperty("revisedUnderpayAmt")]
        public Double RevisedUnderpayAmount { get; set; }
        [JsonProperty("transcriptUnderpayAmt")]
        public Double TranscriptUnderpayAmount { get; set; }
        [JsonProperty("deferredInterestAmt")]
        public Double DeferredInterestAmount { get; set; }
        [JsonProperty("revisedOverpayAmt")]
        public Double RevisedOverpayAmount { get; set; }
        [JsonProperty("transcriptOverpayAmt")]
        public Double TranscriptOverpayAmount { get; set; }
        [JsonProperty("overpayInterestAmt")]
        public Double OverpayInterestAmount { get; set; }
        /// <summary>
        /// The key is spelled "principleInterestAmt" and clients read that exact string.
        /// </summary>
        [JsonProperty("principleInterestAmt")]
        public Double PrincipleInterestAmount { get; set; }
        [JsonProperty("refundAmt")]
        public Double RefundAmount { get; set; }
        [JsonProperty("interest1Amt")]
        public Double Interest1Amount { get; set; }
        [JsonProperty("interest2Amt")]
        public Double Interest2Amount { get; set; }
        [JsonProperty("revisedInterestAmt")]
        public Double RevisedInterestAmount { get; set; }
        [JsonProperty("abateInterestAmt")]
        public Double AbateInterestAmount { get; set; }
        [JsonProperty("nettingInd")]
        public Boolean NettingInd { get; set; }
        [JsonProperty("section1HeaderTxt")]
        public String Section1HeaderText { get; set; }
        [JsonProperty("section2HeaderTxt")]
        public String Section2HeaderText { get; set; }
        [JsonProperty("footer1Txt")]
        public String Footer1Text { get; set; }
        [JsonProperty("footer2Txt")]
        public String Footer2Text { get; set; }
        [JsonProperty("footer3Txt")]
        public String Footer3Text { get; set; }
        /// <summary>
        /// The last mapped key; its value is the model's text, unchanged.
        /// </summary>
        [JsonProperty("productVersionTxt")]
        public String ProductVersionText { get; set; }

        /// <summary>
        /// Copies the model field by field, so a field added to the model stays out of the JSON
        /// until it is mapped here. A null argument throws NullReferenceException on the first
        /// read.
        /// </summary>
        public ReportHeaderResponse(ReportHeaderModel report490Header){

            // Each assignment reads only the model and sets one property, so the order of these
            // lines has no effect on the result.
            ReportLinkNum = report490Header.ReportLinkNum;
            ReportNum = report490Header.ReportNum;
            ReportTitleTxt = report490Header.ReportTitleTxt;
            ModuleNum = report490Header.ModuleNum;
            Header1Text = report490Header.Header1Text;
            Header2Text = report490Header.Header2Text;
            Header3Text = report490Header.Header3Text;
            // MM/dd/yyyy uses the current culture's date separator, so output can differ between
            // servers with different regional settings; pass CultureInfo.InvariantCulture if a
            // fixed slash is required. Unlike the netting dates below, MinValue is not blanked
            // here and prints as 01/01/0001.
            RunToDate = report490Header.RunToDate.ToString("MM/dd/yyyy");
            ModuleNettingStatusText = report490Header.ModuleNettingStatusText;
            RunMethodText = report490Header.RunMethodText;
            NettingMethodText = report490Header.NettingMethodText;
            GattMethodText = report490Header.GattMethodText;
            LCUMethodText = report490Header.LCUMethodText;
            // GattDate, LCUDate and LCU2Date are passed through as the model's strings, with no
            // reformatting.
            GattDate = report490Header.GattDate;
            LCUDate = report490Header.LCUDate;
            LCU2Date = report490Header.LCU2Date;
            PrintHeaderInd = report490Header.PrintHeaderInd;
            CorporateClientInd = report490Header.CorporateClientInd;
            ConsolidateErrorInd = report490Header.ConsolidateErrorInd;
            ReportFooterTS = report490Header.ReportFooterTS;
            // DateTime.MinValue means no date, and it is sent as an empty string rather than
            // 01/01/0001. For example, a model date of March 5, 2020 becomes "03/05/2020".
            NettingOverpayDate = ((report490Header.NettingOverpayDate == DateTime.MinValue) ? "": report490Header.NettingOverpayDate.ToString("MM/dd/yyyy"));
            // Each netting date gets its own MinValue test, so they are blanked independently: a
            // model with only an underpay date of June 1, 2021 yields "06/01/2021" here and "" for
            // the other two.
            NettingUnderpayDate = ((report490Header.NettingUnderpayDate == DateTime.MinValue) ? "" : report490Header.NettingUnderpayDate.ToString("MM/dd/yyyy"));
            NettingSuspensionDate = ((report490Header.NettingSuspensionDate == DateTime.MinValue) ? "" : report490Header.NettingSuspensionDate.ToString("MM/dd/yyyy"));
            CommentsInd = report490Header.CommentsInd;
            // Amounts are copied with no rounding or sign change, so a model value of -12.345 goes
            // out as -12.345.
            RevisedTotalAmount = report490Header.RevisedTotalAmount;
            TranscriptTotalAmount = report490Header.TranscriptTotalAmount;
            RevisedUnderpayAmount = report490Header.RevisedUnderpayAmount;
            TranscriptUnderpayAmount = report490Header.TranscriptUnderpayAmount;
            DeferredInterestAmount = report490Header.DeferredInterestAmount;
            RevisedOverpayAmount = report490Header.RevisedOverpayAmount;
            TranscriptOverpayAmount = report490Header.TranscriptOverpayAmount;
            OverpayInterestAmount = report490Header.OverpayInterestAmount;
            PrincipleInterestAmount = report490Header.PrincipleInterestAmount;
            RefundAmount = report490Header.RefundAmount;
            Interest1Amount = report490Header.Interest1Amount;
            Interest2Amount = report490Header.Interest2Amount;
            RevisedInterestAmount = report490Header.RevisedInterestAmount;
            AbateInterestAmount = report490Header.AbateInterestAmount;
            // NettingInd is copied without checking the netting dates, so it can be true while all
            // three dates above are "".
            NettingInd = report490Header.NettingInd;
            Section1HeaderText = report490Header.Section1HeaderText;
            Section2HeaderText = report490Header.Section2HeaderText;
            Footer1Text = report490Header.Footer1Text;
            Footer2Text = report490Header.Footer2Text;
            Footer3Text = report490Header.Footer3Text;
            // A new property needs both a key above and an assignment in this constructor; without
            // the assignment it is written with its default of null, 0 or false.
            ProductVersionText = report490Header.ProductVersionText;
        }
    }
}
