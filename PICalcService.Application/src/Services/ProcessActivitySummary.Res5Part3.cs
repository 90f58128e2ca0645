/*
 * Builds the report rows for the 5res case and reshapes them in stages. Qualifying transactions
 * are matched against the report buckets from `_reportBucketRepository` and against mod periods,
 * then projected into rows. Other stages collapse those rows into suspended-interest totals, move
 * start dates forward a day, add "Added Interest" rows for periods that do not compound, and
 * finally sort. Every stage except the sort returns a deferred LINQ query. Nothing is evaluated
 * until the sort's `ToList`, and sources such as the repository are read at that point.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PICalcService.Application.Services
{
    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        #region GetTransactions5Res
        /// <summary>
        /// Cross-joins each transaction of run set `modNo` with every report bucket and every mod
        /// period, then keeps only the matching combinations. A transaction that matches more than
        /// one bucket or period therefore produces one row per match.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactions5Res(IEnumerable<TranResDll> tranRes, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // `_reportBucketRepository.GetAll()` sits inside the `SelectMany` lambda, so it is
            // called again for each filtered transaction as the query is enumerated.
            return tranRes.Where(tran => tran.RunSet == modNo)
                .SelectMany(tran => _reportBucketRepository.GetAll(), (tran, reportBucket) => new { tran, reportBucket })
                .Where(c => c.tran.AppBuck == c.reportBucket.Bucket)
                .SelectMany(c => modInfos, (c, modInfo) => new { c, modInfo })
                .Where(c =>
                {
                    // Pairs with another mod period are rejected, so each row is tied to the
                    // period with the same number as its run set.
                    if (c.c.tran.RunSet == c.modInfo.ModNo)
                    {
                        // The transaction date is stored as a yyyyMMdd number, so it is turned
                        // into text and parsed before the period range test. The `IntBalance` test
                        // is done in double, so a float balance of about 0.009 or less is dropped.
                        // Buckets 5000 and 5100 and any nonzero factor code are also excluded.
                        if (c.c.tran.Date.ToString().ParseDate("yyyyMMdd").IsBetween(c.modInfo.StartDate, c.modInfo.EndDate) &&
                        c.c.reportBucket.Report06 == c.modInfo.FlagUO && c.c.reportBucket.Report05 == 1
                        && c.c.tran.IntBalance > (0.00000f + 0.009) && c.c.tran.AppBuck != 5000 && c.c.tran.AppBuck != 5100 && c.c.tran.FactorCode == 0)
                        {
                            // Only periods flagged as compounding keep the row. Non-compounding
                            // periods are handled separately by `CompoundingPeriods`.
                            return (c.modInfo.FlagComp == true ? true : false);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                })
                .Select(c =>
                {
                    // Both `TransactionDate` and `EndDate` come from the transaction date. The
                    // interest balance becomes `ComputedInterestAmount`, and the other amounts are
                    // left at zero.
                    return new Report490DataModel
                    {
                        TransactionDate = c.c.tran.Date.ToString().ParseDate("yyyyMMdd"),
                        StartDate = c.c.tran.StartDate.ToString().ParseDate("yyyyMMdd"),
                        EndDate = c.c.tran.Date.ToString().ParseDate("yyyyMMdd"),
                        TransactionDescription = "",
                        ComputedInterestAmount = c.c.tran.IntBalance,
                        InterestFactorAmount = 0,//NA for 5res
                        InterestComputedOnAmount = 0,
                        BalanceAmount = 0,
                        SectionCode = 2,
                        SortCode = 2,
                        AppBuck = 0,
                        RevDate = c.c.tran.RevDate.ToString().ParseDate("yyyyMMdd"),
                        AddToBalance = false,
                        TranType = 0,
                        PrintBalanceInd = false
                    };
                });
        }
        #endregion
        #region GetTransactionsRes5Group
        /// <summary>
        /// Rows that share a date, description, section, sort code and flags are collapsed into one
        /// row. That row takes the latest start, end and reversal dates and the sums of both amount
        /// fields.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsRes5Group(IEnumerable<Report490DataModel> transcripts)
        {
            // Each `Select` wraps the previous anonymous object in a new one. Reaching the group
            // therefore takes one more `.c` for every later step, which is why the accessors below
            // nest five deep.
            var groups = transcripts.GroupBy(tran => new {
                tran.TransactionDate,
                tran.TransactionDescription,
                tran.SectionCode,
                tran.SortCode,
                tran.AddToBalance,
                tran.TranType,
                tran.PrintBalanceInd
            })
            .Select(grp => new { grp, StrDt = grp.Max(grow => grow.StartDate) })
            .Select(c => new { c, EndDt = c.grp.Max(grow => grow.EndDate) })
            .Select(c => new { c, Amnt = c.c.grp.Sum(grow => grow.InterestComputedOnAmount) })
            .Select(c => new { c, ComputedInt = c.c.c.grp.Sum(grow => grow.ComputedInterestAmount) })
            .Select(c => new { c, RevD = c.c.c.c.grp.Max(grow => grow.RevDate) });
            // The label depends on the sign of the summed `InterestComputedOnAmount`. If every
            // input has 0 there, the sum is 0 and the row reads "Underpay Suspended".
            // `TransactionDate` is not set on the output.
            return groups
                .Select(c => new Report490DataModel
                {
                    StartDate = c.c.c.c.c.StrDt,
                    EndDate = c.c.c.c.EndDt,
                    TransactionDescription = (c.c.c.Amnt < 0) ? "Overpay Suspended " : "Underpay Suspended",
                    InterestComputedOnAmount = c.c.c.Amnt,
                    InterestFactorAmount = 0,//NA for 5res
                    ComputedInterestAmount = c.c.ComputedInt,
                    BalanceAmount = 0,
                    SectionCode = c.c.c.c.c.grp.Key.SectionCode,
                    SortCode = c.c.c.c.c.grp.Key.SortCode,
                    AppBuck = 0,
                    RevDate = c.RevD,
                    AddToBalance = c.c.c.c.c.grp.Key.AddToBalance,
                    TranType = c.c.c.c.c.grp.Key.TranType,
                    PrintBalanceInd = c.c.c.c.c.grp.Key.PrintBalanceInd,
                });
        }
        #endregion
        #region GetTransactionsPart3
        /// <summary>
        /// Copies every row and moves its start date one day later. Rows whose description contains
        /// "Added Interest" or "Principal/Interest Balance Adjustment" keep their start date. A
        /// null start stays null, but the description must be non-null for `Contains`.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsPart3(IEnumerable<Report490DataModel> transcripts)
        {
            return transcripts.Select(tran => new Report490DataModel
            {
                StartDate = (tran.TransactionDescription.Contains("Added Interest") == true || tran.TransactionDescription.Contains("Principal/Interest Balance Adjustment") == true) ? tran.StartDate : tran.StartDate?.AddDays(1),
                EndDate = tran.EndDate,
                TransactionDescription = tran.TransactionDescription,
                InterestComputedOnAmount = tran.InterestComputedOnAmount,
                InterestFactorAmount = tran.InterestFactorAmount,
                ComputedInterestAmount = tran.ComputedInterestAmount,
                BalanceAmount = tran.BalanceAmount,
                SectionCode = tran.SectionCode,
                SortCode = tran.SortCode,
                AppBuck = tran.AppBuck,
                RevDate = tran.RevDate,
                AddToBalance = tran.AddToBalance,
                TranType = tran.TranType,
                PrintBalanceInd = tran.PrintBalanceInd,
                FactorCode = tran.FactorCode,
                Report03 = tran.Report03,
            });
        }
        #endregion
        #region CompoundingPeriods
        /// <summary>
        /// For each non-compounding period that has nonzero matching interest and no row ending
        /// exactly on the period end, appends an "Added Interest" row dated at that end.
        /// </summary>
        private IEnumerable<Report490DataModel> CompoundingPeriods(IEnumerable<ModInfo> modInfos, IEnumerable<Report490DataModel> transcripts)
        {
            foreach (var modInfo in modInfos)
            {
                if (modInfo.FlagComp == false)
                {
                    var periodSum = 0.0;
                    foreach (var tran in transcripts)
                    {
                        int UorO = 0;
                        // Zero interest falls into the O branch, so it is counted toward periods
                        // whose `FlagUO` is 2.
                        if (tran.ComputedInterestAmount > 0)
                        {
                            UorO = 1; //U
                        }
                        else
                        {
                            UorO = 2; //O
                        }
                        // The window includes the period start and excludes the period end. Rows
                        // marked `AddToBalance` are skipped.
                        if (tran.EndDate >= modInfo.StartDate && tran.EndDate < modInfo.EndDate && modInfo.FlagUO == UorO && tran.AddToBalance == false)
                        {
                            periodSum += tran.ComputedInterestAmount;
                        }
                    }
                    // This first sum only decides whether the period gets a row. It is reset so
                    // the row's amount can be summed again with looser rules.
                    if (periodSum != 0)
                    {
                        periodSum = 0;
                        // A row already ending on the period end blocks the insert. This also
                        // stops a second insert for a later period with the same end date.
                        if (transcripts.Where(tran => tran.EndDate == modInfo.EndDate).Count() == 0)
                        {
                            // This second sum ignores both the U/O split and `AddToBalance`. For
                            // example, with rows of 5, -2 and 3 in the window and `FlagUO` 1, the
                            // test sum is 8 and the added row's amount is 6.
                            foreach (var tran in transcripts)
                            {
                                if (tran.EndDate >= modInfo.StartDate && tran.EndDate < modInfo.EndDate)
                                {
                                    periodSum += tran.ComputedInterestAmount;
                                }
                            }
                            // Create new Activity Summary Record
                            var newTranList = new List<Report490DataModel>() {
                            new Report490DataModel(){
                                StartDate=modInfo.EndDate,
                                EndDate=modInfo.EndDate,
                                TransactionDescription="Added Interest",
                                InterestComputedOnAmount=periodSum,
                                InterestFactorAmount=0,
                                ComputedInterestAmount=0,
                                BalanceAmount=0,
                                SectionCode=2,
                                SortCode=1,
                                AppBuck=0,
                                RevDate=DateTime.MinValue,
                                AddToBalance=false,
                                TranType=0,
                                PrintBalanceInd=false,
                                FactorCode=0,
                                Report03=0,
                                ReferenceNumber=0
                            }
                        };
                            // `transcripts` is reassigned, so later periods also see rows added
                            // here. Those rows carry zero computed interest, so they add nothing
                            // to later sums.
                            transcripts = transcripts.Concat(newTranList);
                        }
                    }
                }
            }
            return transcripts;
        }
        #endregion

        #region GetSortPart2
        /// <summary>
        /// Orders rows by start date, then end date, then description; `OrderBy` is stable, so full
        /// ties keep their input order. Null dates sort first. Each row is copied, and `ToList`
        /// forces every deferred stage before it to run. The copy leaves out `TransactionDate` and
        /// `ReferenceNumber`.
        /// </summary>
        private IEnumerable<Report490DataModel> GetSortPart2(IEnumerable<Report490DataModel> transcripts)
        {
            return transcripts.OrderBy(tran => tran.StartDate).ThenBy(tran => tran.EndDate)
                        .ThenBy(tran => tran.TransactionDescription)
                        .Select(tran => new Report490DataModel
                        {
                            StartDate = tran.StartDate,
                            EndDate = tran.EndDate,
                            TransactionDescription = tran.TransactionDescription,
                            InterestComputedOnAmount = tran.InterestComputedOnAmount,
                            InterestFactorAmount = tran.InterestFactorAmount,
                            ComputedInterestAmount = tran.ComputedInterestAmount,
                            BalanceAmount = tran.BalanceAmount,
                            SectionCode = tran.SectionCode,
                            SortCode = tran.SortCode,
                            AppBuck = tran.AppBuck,
                            RevDate = tran.RevDate,
                            AddToBalance = tran.AddToBalance,
                            TranType = tran.TranType,
                            PrintBalanceInd = tran.PrintBalanceInd,
                            FactorCode = tran.FactorCode,
                            Report03 = tran.Report03,
                        }).ToList();

        }
        #endregion
    }
}
