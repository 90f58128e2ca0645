/*
 * Turns result records into summary rows of the Report490DataModel type. GetTransactions4Res takes
 * TranResDll records for one run set, joins them to every report bucket from
 * _reportBucketRepository with a matching bucket and to every matching ModInfo entry, filters
 * them, and maps each surviving pair to a row with section and sort code 2. The two grouping
 * methods each merge rows that share date, description, codes and flags into one row per group,
 * keeping the latest dates and summing the amounts.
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
        /// Each group yields one row. StartDate, EndDate and RevDate are the group's maximums, and
        /// both interest amounts are summed. The factor, balance and bucket fields are set to zero,
        /// and TransactionDate is not assigned. For example, amounts 30 and -10 sum to 20, which is
        /// labelled "Underpay Suspended".
        /// </summary>
        IEnumerable<Report490DataModel> GetTransactionsRes3Group(IEnumerable<Report490DataModel> transcripts)
        {
            // Each Select wraps the previous anonymous object, so reaching the group takes a
            // matching run of ".c" steps; adding or removing a step changes every path below it.
            // The input description is part of the key but is replaced in the output, so groups
            // that differ only by description become separate rows with the same label.
            return transcripts
                .GroupBy(tran => new
                {
                    tran.TransactionDate,
                    tran.TransactionDescription,
                    tran.SectionCode,
                    tran.SortCode,
                    tran.AddToBalance,
                    tran.TranType,
                    tran.PrintBalanceInd
                })
                .Select(grp => new
                {
                    grp,
                    StrDt = grp.Max(grow => grow.StartDate)
                })
                .Select(c => new
                {
                    c,
                    EndDt = c.grp.Max(grow => grow.EndDate)
                })
                .Select(c => new
                {
                    c,
                    Amnt = c.c.grp.Sum(grow => grow.InterestComputedOnAmount)
                })
                .Select(c => new
                {
                    c,
                    RevD = c.c.c.grp.Max(grow => grow.RevDate)
                })
                .Select(c => new Report490DataModel()
                {
                    StartDate = c.c.c.c.StrDt,
                    EndDate = c.c.c.EndDt,
                    TransactionDescription = c.c.Amnt < 0 ? "Overpay Suspended " : "Underpay Suspended",
                    InterestComputedOnAmount = c.c.Amnt,
                    InterestFactorAmount = 0,
                    ComputedInterestAmount = c.c.c.c.grp.Sum(grow => grow.ComputedInterestAmount),
                    BalanceAmount = 0,
                    SectionCode = c.c.c.c.grp.Key.SectionCode,
                    SortCode = c.c.c.c.grp.Key.SortCode,
                    AppBuck = 0,
                    RevDate = c.RevD,
                    AddToBalance = c.c.c.c.grp.Key.AddToBalance,
                    TranType = c.c.c.c.grp.Key.TranType,
                    PrintBalanceInd = c.c.c.c.grp.Key.PrintBalanceInd
                });
        }

        /// <summary>
        /// One record can produce several rows if more than one bucket shares its AppBuck value or
        /// more than one ModInfo passes the filter. Dates are numeric values printed with ToString
        /// and read as eight-digit year, month, day values.
        /// </summary>
        IEnumerable<Report490DataModel> GetTransactions4Res(IEnumerable<TranResDll> tranRes, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // The repository is queried inside the SelectMany lambda, so GetAll runs once for each
            // record in the run set. CompareTo(0.009) > 0 keeps only balances strictly above
            // 0.009: 0.01 passes and 0.009 does not. Buckets 5000 and 5100 are excluded, and
            // FactorCode must be 0. Report05 must be 1, Report06 must equal FlagUO, and FlagComp
            // must be false. Both TransactionDate and EndDate come from the record's Date.
            // IntBalance becomes ComputedInterestAmount, and InterestComputedOnAmount is 0.
            return tranRes.Where(tran => tran.RunSet == modNo)
                .SelectMany(tran => _reportBucketRepository.GetAll(), (tran, reportBucket) => new
                {
                    tran,
                    reportBucket
                })
                .Where(c => c.tran.AppBuck == c.reportBucket.Bucket)
                .SelectMany(c => modInfos, (c, modInfo) => new
                {
                    c,
                    modInfo
                })
                .Where(c => c.c.tran.RunSet == c.modInfo.ModNo &&
                            DateTimeHelper.ParseDate(c.c.tran.Date.ToString(), "yyyyMMdd").IsBetween(c.modInfo.StartDate, c.modInfo.EndDate) &&
                            c.c.reportBucket.Report06 == c.modInfo.FlagUO &&
                            c.c.reportBucket.Report05 == 1 &&
                            c.c.tran.IntBalance.CompareTo(0.009) > 0 &&
                            c.c.tran.AppBuck != 5000 &&
                            c.c.tran.AppBuck != 5100 &&
                            c.c.tran.FactorCode == 0 &&
                            c.modInfo.FlagComp == false)
                .Select(c => new Report490DataModel()
                {
                    TransactionDate = DateTimeHelper.ParseDate(c.c.tran.Date.ToString(), "yyyyMMdd"),
                    StartDate = DateTimeHelper.ParseDate(c.c.tran.StartDate.ToString(), "yyyyMMdd"),
                    EndDate = DateTimeHelper.ParseDate(c.c.tran.Date.ToString(), "yyyyMMdd"),
                    TransactionDescription = "",
                    ComputedInterestAmount = c.c.tran.IntBalance,
                    InterestFactorAmount = 0,
                    InterestComputedOnAmount = 0,
                    BalanceAmount = 0,
                    SectionCode = 2,
                    SortCode = 2,
                    AppBuck = 0,
                    RevDate = DateTimeHelper.ParseDate(c.c.tran.RevDate.ToString(), "yyyyMMdd"),
                    AddToBalance = false,
                    TranType = 0,
                    PrintBalanceInd = false
                });
        }

        /// <summary>
        /// This is the same as GetTransactionsRes3Group, except that the interest sum is computed
        /// in its own projection step. That step adds one nesting level, so each key and date path
        /// here needs one more ".c" than in that method.
        /// </summary>
        IEnumerable<Report490DataModel> GetTransactionsRes4Group(IEnumerable<Report490DataModel> transcripts)
        {
            // Uses the same grouping and labelling as GetTransactionsRes3Group. A zero total is
            // again labelled "Underpay Suspended", and amounts -50 and 20 give "Overpay Suspended
            // " with a trailing space. Both summed amounts reach the output row.
            return transcripts
                .GroupBy(tran => new
                {
                    tran.TransactionDate,
                    tran.TransactionDescription,
                    tran.SectionCode,
                    tran.SortCode,
                    tran.AddToBalance,
                    tran.TranType,
                    tran.PrintBalanceInd
                })
                .Select(grp => new
                {
                    grp,
                    StrDt = grp.Max(grow => grow.StartDate)
                })
                .Select(c => new
                {
                    c,
                    EndDt = c.grp.Max(grow => grow.EndDate)
                })
                .Select(c => new
                {
                    c,
                    Amnt = c.c.grp.Sum(grow => grow.InterestComputedOnAmount)
                })
                .Select(c => new
                {
                    c,
                    IntAmnt = c.c.c.grp.Sum(grow => grow.ComputedInterestAmount)
                })
                .Select(c => new
                {
                    c,
                    RevD = c.c.c.c.grp.Max(grow => grow.RevDate)
                })
                .Select(c => new Report490DataModel()
                {
                    StartDate = c.c.c.c.c.StrDt,
                    EndDate = c.c.c.c.EndDt,
                    TransactionDescription = c.c.c.Amnt < 0 ? "Overpay Suspended " : "Underpay Suspended",
                    InterestComputedOnAmount = c.c.c.Amnt,
                    InterestFactorAmount = 0,
                    ComputedInterestAmount = c.c.IntAmnt,
                    BalanceAmount = 0,
                    SectionCode = c.c.c.c.c.grp.Key.SectionCode,
                    SortCode = c.c.c.c.c.grp.Key.SortCode,
                    AppBuck = 0,
                    RevDate = c.RevD,
                    AddToBalance = c.c.c.c.c.grp.Key.AddToBalance,
                    TranType = c.c.c.c.c.grp.Key.TranType,
                    PrintBalanceInd = c.c.c.c.c.grp.Key.PrintBalanceInd
                });
        }
    }
}
