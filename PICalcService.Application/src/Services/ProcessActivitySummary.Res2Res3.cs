/*
 * Builds Report490DataModel rows from TranResDll records for one mod number. GetTransactions2Res
 * joins each transaction to report buckets and mod info to make single-day balance-adjustment rows
 * with section code 2 and sort code 1. GetTransactionsRes2Group collapses rows that share a key
 * into one total per key. GetTransactions3Res turns nonzero AppBlk amounts into section 2, sort 2
 * rows without any join. All three return deferred LINQ queries, so filtering and parsing run only
 * when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;

namespace PICalcService.Application.Services
{
    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        /// <summary>
        /// A transaction qualifies only if its bucket has Report05 equal to 2 and Report06 equal to
        /// the mod's FlagUO. The mod must also have FlagComp false, and CloseAdjBalance must not
        /// compare equal to 0. The second IsBetween caps the date at one day before the mod's
        /// EndDate. The balance is stored with both signs: a CloseAdjBalance of 125.50 gives
        /// ComputedInterestAmount -125.50 and InterestComputedOnAmount 125.50.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactions2Res(IEnumerable<TranResDll> tranRes, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // The nested from clauses form a cross join: GetAll() is called again for every
            // transaction whose RunSet matches modNo. A transaction that matches two buckets or
            // two mod entries yields one row per match.
            return (from tran in tranRes
                       where tran.RunSet == modNo
                       from reportBucket in _reportBucketRepository.GetAll()
                       where tran.AppBuck == reportBucket.Bucket
                       from modInfo in modInfos
                       where tran.RunSet == modInfo.ModNo
                           && DateTimeHelper.IsBetween(DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"), modInfo.StartDate, modInfo.EndDate)
                           && reportBucket.Report06 == modInfo.FlagUO
                           && reportBucket.Report05 == 2
                           && !DoubleHelper.CompareDoubles(tran.CloseAdjBalance, 0)
                           && modInfo.FlagComp == false
                           && DateTimeHelper.IsBetween(DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"), new DateTime(1910, 1, 1), modInfo.EndDate?.AddDays(-1))
                       select new Report490DataModel
                       {
                           // Start and end both come from the transaction date, read as its
                           // yyyyMMdd string form, so each row covers a single day.
                           StartDate = DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"),
                           EndDate = DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"),
                           TransactionDescription = "Principal/Interest Balance Adjustment",
                           ComputedInterestAmount = -(tran.CloseAdjBalance),
                           InterestFactorAmount = 0.0,
                           InterestComputedOnAmount = tran.CloseAdjBalance,
                           BalanceAmount = 0.0,
                           SectionCode = 2,
                           SortCode = 1,
                           AppBuck = reportBucket.Report02,
                           RevDate = DateTimeHelper.ParseDate(tran.RevDate.ToString(), "yyyyMMdd"),
                           AddToBalance = true,
                           TranType = 0,
                           PrintBalanceInd = false
                       });
        }

        /// <summary>
        /// The grouping key leaves out dates, amounts, AppBuck and RevDate, so rows differing only
        /// in those merge into one.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsRes2Group(IEnumerable<Report490DataModel> transcripts)
        {
            // Each Select wraps the previous anonymous object to carry the group forward. The
            // result takes the latest start, end, AppBuck and RevDate and sums both amounts.
            // Totals within ±0.009 are dropped: summing 100 and -99.995 gives about 0.005, which
            // is removed.
            return transcripts
                .GroupBy(tran => new { 
                    tran.TransactionDescription, 
                    tran.FactorCode,
                    tran.BalanceAmount,
                    tran.SectionCode,
                    tran.SortCode,
                    tran.AddToBalance,
                    tran.TranType,
                    tran.PrintBalanceInd
                }) 
                .Select(grp => new { grp, StrDt = grp.Max(grow => grow.StartDate) })
                .Select(start => new { start, EndDt = start.grp.Max(grow => grow.EndDate) })
                .Select(end => new { end, Amnt = end.start.grp.Sum(grow => grow.InterestComputedOnAmount) })
                .Select(amount => new { amount, Intr = amount.end.start.grp.Sum(grow => grow.ComputedInterestAmount) })
                .Select(interest => new { interest, AppB = interest.amount.end.start.grp.Max(grow => grow.AppBuck) })
                .Select(bucket => new { bucket, RevD = bucket.interest.amount.end.start.grp.Max(grow => grow.RevDate) })
                .Select(row => new Report490DataModel
                {
                   StartDate = row.bucket.interest.amount.end.start.StrDt,
                   EndDate = row.bucket.interest.amount.end.EndDt,
                   TransactionDescription = row.bucket.interest.amount.end.start.grp.Key.TransactionDescription,
                   InterestComputedOnAmount = row.bucket.interest.amount.Amnt,
                   InterestFactorAmount = 0.0,
                   ComputedInterestAmount = row.bucket.interest.Intr,
                   BalanceAmount = 0.0,
                   SectionCode = row.bucket.interest.amount.end.start.grp.Key.SectionCode,
                   SortCode = row.bucket.interest.amount.end.start.grp.Key.SortCode,
                   AppBuck = row.bucket.AppB,
                   RevDate = row.RevD,
                   AddToBalance = row.bucket.interest.amount.end.start.grp.Key.AddToBalance,
                   TranType = row.bucket.interest.amount.end.start.grp.Key.TranType,
                   PrintBalanceInd = row.bucket.interest.amount.end.start.grp.Key.PrintBalanceInd
                })
                .Where(tran => tran.InterestComputedOnAmount < -0.009 || tran.InterestComputedOnAmount > 0.009);
        }

        /// <summary>
        /// The row's AppBuck is forced to 0, and its description is left empty. Unlike the
        /// balance-adjustment rows, the start comes from the transaction's own StartDate, and
        /// TransactionDate is filled in as well.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactions3Res(IEnumerable<TranResDll> tranRes, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // Rows are kept only when RunSet equals modNo, AppBlk is nonzero by
            // DoubleHelper.CompareDoubles, and the bucket is neither 5000 nor 5100. AppBlk becomes
            // the computed interest unchanged, and the computed-on amount stays 0.
            return tranRes
               .Where(tran => tran.RunSet == modNo 
                              && !DoubleHelper.CompareDoubles(tran.AppBlk, 0) 
                              && (tran.AppBuck != 5000 && tran.AppBuck != 5100))
               .Select(tran => new Report490DataModel
               {
                    TransactionDate = DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"),
                    StartDate = DateTimeHelper.ParseDate(tran.StartDate.ToString(), "yyyyMMdd"),
                    EndDate = DateTimeHelper.ParseDate(tran.Date.ToString(), "yyyyMMdd"),
                    TransactionDescription = "",
                    ComputedInterestAmount = tran.AppBlk,
                    InterestFactorAmount = 0.0,
                    InterestComputedOnAmount = 0.0,
                    BalanceAmount = 0.0,
                    SectionCode = 2,
                    SortCode = 2,
                    AppBuck = 0,
                    RevDate = DateTimeHelper.ParseDate(tran.RevDate.ToString(), "yyyyMMdd"),
                    AddToBalance = false,
                    TranType = 0,
                    PrintBalanceInd = false
               });
        }
    }
}
