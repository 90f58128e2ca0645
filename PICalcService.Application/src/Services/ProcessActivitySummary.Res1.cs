/*
 * Turns interest transactions for one run set into report rows, then merges rows that share the
 * same attributes into summary rows. The first method joins each transaction to its report buckets
 * and matching mod periods and keeps only rows with nonzero interest. The second method groups
 * that output. It relies on _reportBucketRepository, _factorCodeIncluded and
 * SetFactorWithFactorCode, which are declared in other parts of the partial class.
 */
namespace PICalcService.Application.Services
{
    using global::PICalcService.Application.Services.Interfaces;
    using global::PICalcService.Core.Entities;
    using global::PICalcService.Core.Entities.Dll;
    using global::PICalcService.Core.Helpers;
    using global::PICalcService.Core.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        /// <summary>
        /// Joins every transaction to every repository bucket whose Bucket equals its AppBuck, then
        /// to every modInfo with the same ModNo. A transaction that falls inside two mod periods
        /// therefore yields two rows. Rows are kept only if the date is in the period, the bucket's
        /// Report06 matches FlagUO, IntBalance or NewInt is nonzero, and the factor code is in
        /// _factorCodeIncluded.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactions1Res(IEnumerable<TranResDll> tranRes, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // Transaction dates are numbers in yyyyMMdd form, so they are converted to text and
            // parsed; for example, 20230115 becomes 15 Jan 2023.
            return tranRes
                .Where(tran => tran.RunSet == modNo)
                .SelectMany(tran => _reportBucketRepository.GetAll(), (tran, reportBucket) => new { tran, reportBucket })
                .Where(c => c.tran.AppBuck == c.reportBucket.Bucket)
                .SelectMany(c => modInfos, (c, modInfo) => new { c.tran, c.reportBucket, modInfo })
                .Where(c => ((c.tran.RunSet == c.modInfo.ModNo)
                        && (c.tran.Date.ToString().ParseDate("yyyyMMdd").IsBetween(c.modInfo.StartDate, c.modInfo.EndDate)
                        && c.reportBucket.Report06 == c.modInfo.FlagUO)
                        && (!c.tran.IntBalance.CompareDoubles(0)
                        || !c.tran.NewInt.CompareDoubles(0))
                        && _factorCodeIncluded.Contains(c.tran.FactorCode)))
                .Select(c => {
                    // When FlagComp is false, AddToBalance is true only if the transaction date is
                    // on or after the period EndDate; for example, a 15 Jan date with a 31 Jan
                    // EndDate gives false. When FlagComp is true, it is always true. Report03
                    // values 3 and 4 select the underpay and overpay labels, and any other value
                    // gets blanks.
                    return new Report490DataModel
                    {
                        TransactionDate = c.tran.Date.ToString().ParseDate("yyyyMMdd"),
                        StartDate = c.tran.StartDate.ToString().ParseDate("yyyyMMdd"),
                        EndDate = c.tran.Date.ToString().ParseDate("yyyyMMdd"),
                        TransactionDescription = c.reportBucket.Report03 == 3 ? "NR Underpay @" :
                          c.reportBucket.Report03 == 4 ? "NR Overpay @ " : "            ",
                        FactorCode = c.tran.FactorCode,
                        Report03 = c.reportBucket.Report03,
                        ComputedInterestAmount = c.tran.IntBalance,
                        InterestFactorAmount = c.tran.IntFactor,
                        InterestComputedOnAmount = c.tran.NewInt,
                        BalanceAmount = 0,
                        SectionCode = 2,
                        SortCode = 2,
                        AppBuck = c.reportBucket.Report02,
                        RevDate = c.tran.RevDate.ToString().ParseDate("yyyyMMdd"),
                        AddToBalance = c.modInfo.FlagComp == false ?
                             !(c.tran.Date.ToString().ParseDate("yyyyMMdd") < c.modInfo.EndDate) : true,
                        TranType = 0,
                        PrintBalanceInd = false
                    };
                });
        }

        /// <summary>
        /// Rows whose key fields are all equal collapse into one row. Interest amounts are summed,
        /// while dates, factor and bucket take the group maximum. For example, NewInt values 100
        /// and 50 with IntBalance 2.5 and 1.0 give 150 and 3.5.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsRes1Group(IEnumerable<Report490DataModel> transcripts)
        {
            // Trimming turns the all-blank label into an empty string, so for Report03 values
            // other than 3 or 4 the description is only the SetFactorWithFactorCode text.
            return transcripts.GroupBy(tran => new {
                tran.TransactionDate,
                tran.TransactionDescription,
                tran.FactorCode,
                tran.Report03,
                tran.SectionCode,
                tran.SortCode,
                tran.AddToBalance,
                tran.TranType,
                tran.PrintBalanceInd
            })
            .Select(grp => new { grp, StrDt = grp.Max(grow => grow.StartDate)})
            .Select(c => new { c.grp, c.StrDt, EndDt = c.grp.Max(grow => grow.EndDate)})
            .Select(c => new { c.grp, c.StrDt, c.EndDt, Amnt = c.grp.Sum(grow => grow.InterestComputedOnAmount)})
            .Select(c => new { c.grp, c.StrDt, c.EndDt, c.Amnt, Fctr = c.grp.Max(grow => grow.InterestFactorAmount)})
            .Select(c => new { c.grp, c.StrDt, c.EndDt, c.Amnt, c.Fctr, Intr = c.grp.Sum(grow => grow.ComputedInterestAmount)})
            .Select(c => new { c.grp, c.StrDt, c.EndDt, c.Amnt, c.Fctr, c.Intr, AppB = c.grp.Max(grow => grow.AppBuck)})
            .Select(c => new { c.grp, c.StrDt, c.EndDt, c.Amnt, c.Fctr, c.Intr, c.AppB, RevD = c.grp.Max(grow => grow.RevDate)})
            .Select(c => new Report490DataModel 
            { 
                StartDate = c.StrDt, 
                EndDate = c.EndDt, 
                TransactionDescription = c.grp.Key.TransactionDescription.Trim() +
                    SetFactorWithFactorCode(c.grp.Key.FactorCode,
                    c.grp.Key.Report03), 
                InterestComputedOnAmount = c.Amnt, 
                InterestFactorAmount = c.Fctr, 
                ComputedInterestAmount = c.Intr, 
                BalanceAmount = 0, 
                SectionCode = c.grp.Key.SectionCode, 
                SortCode = c.grp.Key.SortCode, 
                AppBuck = c.AppB, RevDate = c.RevD, 
                AddToBalance = c.grp.Key.AddToBalance, 
                TranType = c.grp.Key.TranType, 
                PrintBalanceInd = c.grp.Key.PrintBalanceInd, 
                FactorCode = c.grp.Key.FactorCode, 
                Report03 = c.grp.Key.Report03 
            });
        }
    }
}
