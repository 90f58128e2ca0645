/*
 * Collapses transcript rows into one summary row for each distinct combination of interest period,
 * interest amounts, sort code and interest effective date. Each output row takes its group's
 * earliest dates, summed amounts and greatest text values, then blanks the interest-period fields
 * so the row reads as a plain transaction.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        /// <summary>
        /// Returns a deferred query, so nothing is grouped until the caller enumerates it, and each
        /// enumeration reruns the grouping over transcripts.
        /// </summary>
        private IEnumerable<Report490DataModel> GetFinalTransactionsGroup(IEnumerable<Report490DataModel> transcripts)
        {
            // Rows fall into one group only when all seven key fields are equal, because anonymous
            // types compare by value. Rows that differ in any one field, such as SortCode, stay as
            // separate output rows.
            return from tran in transcripts
                   group tran by new
                   {
                       // The key only partitions the rows. InterestEffectiveDate is the one key
                       // field copied to the output; the others are overwritten with fixed values
                       // below.
                       tran.StartDate,
                       tran.EndDate,
                       tran.InterestComputedOnAmount,
                       tran.InterestFactorAmount,
                       tran.ComputedInterestAmount,
                       tran.SortCode,
                       tran.InterestEffectiveDate
                   } into grp
                   let TransectionDate = grp.Min(grow => grow.TransactionDate)
                   let SuspensionDate = grp.Min(grow => grow.SuspensionDate)
                   let AdjustmentDate = grp.Min(grow => grow.AdjustmentDate)
                   let TransactionDescription = grp.Max(grow => grow.TransactionDescription)
                   let SuspensionAmount = grp.Sum(grow => grow.SuspensionAmount)
                   let PrincipalAmount = grp.Sum(grow => grow.PrincipalAmount)
                   let BalanceAmount = grp.Sum(grow => grow.BalanceAmount)
                   let ReferenceNumber = grp.Max(grow => grow.ReferenceNumber)
                   let AbbreviatedCommentText = grp.Max(grow => grow.AbbreviatedCommentText)
                   let CommentText = grp.Max(grow => grow.CommentText)
                   let XRefInfoText = grp.Max(grow => grow.XRefInfoText)
                   let SectionCode = grp.Max(grow => grow.SectionCode)
                   let PrintBalanceInd = grp.Max(grow => grow.PrintBalanceInd)
                   select new Report490DataModel
                   {
                       // For example, two rows sharing a key with PrincipalAmount 100 and 50 give
                       // one row with PrincipalAmount 150 and MultipleTransaction true. A lone row
                       // still gets SortCode 1, zeroed interest fields and MultipleTransaction
                       // false.
                       TransactionDate = TransectionDate,
                       MultipleTransaction = grp.Count() > 1,
                       SuspensionDate = SuspensionDate,
                       AdjustmentDate = AdjustmentDate,
                       TransactionDescription = TransactionDescription,
                       SuspensionAmount = SuspensionAmount,
                       PrincipalAmount = PrincipalAmount,
                       BalanceAmount = BalanceAmount,
                       ReferenceNumber = ReferenceNumber,
                       StartDate = DateTime.MinValue,
                       EndDate = DateTime.MinValue,
                       InterestComputedOnAmount = 0,
                       InterestFactorAmount = 0,
                       ComputedInterestAmount = 0,
                       AbbreviatedCommentText = AbbreviatedCommentText,
                       CommentText = CommentText,
                       XRefInfoText = XRefInfoText,
                       SectionCode = SectionCode,
                       SortCode = 1,
                       PrintBalanceInd = PrintBalanceInd,
                       InterestEffectiveDate = grp.Key.InterestEffectiveDate
                   };
        }
    }
}
