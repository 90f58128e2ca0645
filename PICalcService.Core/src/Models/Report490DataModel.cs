/*
 * Plain property bag for a report line with no logic of its own: nullable dates for the
 * transaction, suspension, adjustment, reversal and interest span, amounts for principal, balance
 * and computed interest, and integer codes for section, sort, factor and report linking.
 */
using System;

namespace PICalcService.Core.Models
{
    public class Report490DataModel
    {
        public DateTime? TransactionDate { get; set; }
        public bool MultipleTransaction { get; set; }
        public DateTime? SuspensionDate { get; set; }
        public DateTime? AdjustmentDate { get; set; }
        public int TranCD { get; set; }
        public string TransactionDescription { get; set; }
        public double SuspensionAmount { get; set; }
        public double PrincipalAmount { get; set; }
        public double BalanceAmount { get; set; }
        /// <summary>
        /// Integer codes default to 0 when unset, so 0 cannot be told apart from a missing value.
        /// </summary>
        public int ReferenceNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public double InterestComputedOnAmount { get; set; }
        public double InterestFactorAmount { get; set; }
        public double ComputedInterestAmount { get; set; }
        public string AbbreviatedCommentText { get; set; }
        public string CommentText { get; set; }
        public string XRefInfoText { get; set; }
        public int SectionCode { get; set; }
        public int SortCode { get; set; }
        public bool PrintBalanceInd { get; set; }
        /// <summary>
        /// Unlike the other dates here this one is not nullable, so an unset value reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime InterestEffectiveDate { get; set; }
        public int ReportLinkNumber { get; set; }
        public int AppBuck { get; set; }
        public DateTime? RevDate { get; set; }
        public bool AddToBalance { get; set; }
        public int TranType { get; set; }
        public int FactorCode { get; set; }
        public int Report03 { get; set; }
    }
}
