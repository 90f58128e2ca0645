/*
 * Builds the rows of the second section of the activity summary report for one module number.
 * GetModInfos turns the module's raw records into date ranges, each tagged with a sign flag and a
 * compounding flag. GetTransactionsPart2 matches each transaction to its transaction code and to
 * the range whose sign and dates fit, then maps it to a report row. GetTransactionsPart2Group
 * merges rows that agree on every field except the amounts and codes.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Processes the Activity Summary.
    /// </summary>
    /// <remarks>This includes processing both the Transcript and Activity Summaries.</remarks>
    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        /// <summary>
        /// Returns the module's ranges in input order, because each end date is taken from the next
        /// element, not from a sorted list.
        /// </summary>
        private IEnumerable<ModInfo> GetModInfos(IEnumerable<ModInfoDll> modInfos, int modNo)
        {
            // FlagUO is 1 for CCode 1 or 2 and 2 otherwise. FlagComp is true for CCode 1 or 3.
            // EndDate is only a placeholder until the loop below sets it.
            var runs = modInfos
                .Where(m => m.ModNo == modNo)
                .Select(m => new ModInfo
                {
                    ModNo = m.ModNo,
                    StartDate = DateTimeHelper.ParseDate(m.CompoundDT.ToString(), "yyyyMMdd"),
                    EndDate = DateTime.MinValue,
                    FlagUO = (m.CCode == 1 || m.CCode == 2) ? 1 : 2,
                    FlagComp = (m.CCode == 1 || m.CCode == 3)
                }).ToList();

            int listCount = runs.Count;

            for (int i = 0; i < listCount; i++)
            {
                int curFlg = runs[i].FlagUO;
                // For the last element the current flag is reused, and CalculateEndDate's count
                // check handles that case.
                int nextFlg = (i + 1) < listCount ? runs[i + 1].FlagUO : curFlg;

                runs[i].EndDate = CalculateEndDate(runs, i, curFlg, nextFlg);
            }

            return runs;
        }

        /// <summary>
        /// A range ends the day before the next one starts when both have the same flag. It is
        /// open-ended (31 Dec 2099) when it is last or the flag changes. For example, starts
        /// 20200101 and 20200301 with flag 1, then 20200601 with flag 2, give ends 20200229,
        /// 20991231 and 20991231.
        /// </summary>
        private DateTime? CalculateEndDate(List<ModInfo> modInfo, int index, int curFlg, int nextFlg)
        {
            if (((index + 1) == modInfo.Count) || (curFlg != nextFlg))
            {
                return new DateTime(2099, 12, 31);
            }
            else
            {
                var nextStartDate = modInfo[index + 1].StartDate;
                // A next range with a null StartDate gives this range a null EndDate.
                return nextStartDate?.AddDays(-1);
            }
        }

        /// <summary>
        /// A null whereClause adds no extra filter. The result is deferred, so the repository and
        /// the suspended sets are read when it is enumerated.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsPart2(IEnumerable<TranTestDll> tranTests, IEnumerable<ModInfo> modInfos, int modNo, Func<TranTestDll, bool> whereClause)
        {
            // A transaction must match its code and a range of the same module. Its amount sign
            // must fit FlagUO: non-negative amounts match 1 and negative amounts match 2. Its date
            // must fall in the range, and neither its type nor its component may be suspended. For
            // type 30 or 32 in a non-compounding range dated before EndDate, the amount moves to
            // ComputedInterestAmount and the row is not added to the balance. For example, 50 on
            // 20200115 with end 20200229 gives a base of 0 and interest of 50.
            return tranTests
                .Where(tranTest => tranTest.ModNo == modNo)
                .SelectMany(tranTest => _tranCodeRepository.GetAll(), (tranTest, tranCode) => new { tranTest, tranCode })
                .Where(c => c.tranTest.TranCode == c.tranCode.Code)
                .SelectMany(c => modInfos, (c, modInfo) => new { c, modInfo })
                .Where(c => c.c.tranTest.ModNo == c.modInfo.ModNo
                    && c.modInfo.FlagUO == (c.c.tranTest.Amount >= 0 ? 1 : 2)
                    && DateTimeHelper.IsBetween(DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd"), c.modInfo.StartDate, c.modInfo.EndDate)
                    && !_tranTypesSuspended.Contains(c.c.tranTest.TranType) && !_compTypeSuspended.Contains(c.c.tranTest.CompType)
                    && (whereClause == null || whereClause.Invoke(c.c.tranTest)))
                .OrderBy(c => c.c.tranTest.Date)
                .ThenBy(c => c.c.tranTest.TranCode)
                .ThenBy(c => c.c.tranTest.CompType)
                .Select(c => new Report490DataModel
                {
                    StartDate = DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd"),
                    EndDate = DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd"),
                    TransactionDescription = $"{c.c.tranTest.TranCode.ToString().PadLeft(4, ' ')} {c.c.tranCode.Desc}",
                    InterestComputedOnAmount = ((c.c.tranTest.TranType == 30 || c.c.tranTest.TranType == 32) && (!c.modInfo.FlagComp && DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd") < c.modInfo.EndDate)) ? 0 : c.c.tranTest.Amount,
                    InterestFactorAmount = 0,
                    ComputedInterestAmount = ((c.c.tranTest.TranType == 30 || c.c.tranTest.TranType == 32) && (!c.modInfo.FlagComp && DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd") < c.modInfo.EndDate)) ? c.c.tranTest.Amount : 0,
                    BalanceAmount = 0,
                    SectionCode = 2,
                    SortCode = 1,
                    AppBuck = c.c.tranTest.CompType,
                    RevDate = DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd"),
                    AddToBalance = !((c.c.tranTest.TranType == 30 || c.c.tranTest.TranType == 32) && (!c.modInfo.FlagComp && DateTimeHelper.ParseDate(c.c.tranTest.Date.ToString(), "yyyyMMdd") < c.modInfo.EndDate)),
                    TranType = c.c.tranTest.TranType,
                    PrintBalanceInd = false
                });
        }

        /// <summary>
        /// Rows equal in every key field collapse into one. Base and interest amounts are summed,
        /// and the largest section and sort codes are kept. Groups appear in the order their keys
        /// first occur.
        /// </summary>
        private IEnumerable<Report490DataModel> GetTransactionsPart2Group(IEnumerable<Report490DataModel> transcripts)
        {
            var initialGrouping = transcripts.GroupBy(tran => new
            {
                tran.StartDate,
                tran.EndDate,
                tran.TransactionDescription,
                tran.InterestFactorAmount,
                tran.BalanceAmount,
                tran.AppBuck,
                tran.RevDate,
                tran.AddToBalance,
                tran.TranType,
                tran.PrintBalanceInd
            })
            .Select(grp => new { grp, Amnt = grp.Sum(grow => grow.InterestComputedOnAmount) })
            .Select(c => new { c, Intr = c.grp.Sum(grow => grow.ComputedInterestAmount) })
            .Select(c => new { c, Sec = c.c.grp.Max(grow => grow.SectionCode) })
            .Select(c => new { c, Sr2 = c.c.c.grp.Max(grow => grow.SortCode) });

            // Each Select above wrapped the previous result, so one more c is needed for each
            // level down to the group.
            return initialGrouping
            .Select(c => new Report490DataModel
            {
                StartDate = c.c.c.c.grp.Key.StartDate,
                EndDate = c.c.c.c.grp.Key.EndDate,
                TransactionDescription = c.c.c.c.grp.Key.TransactionDescription,
                InterestComputedOnAmount = c.c.c.c.Amnt,
                InterestFactorAmount = 0,
                ComputedInterestAmount = c.c.c.Intr,
                BalanceAmount = 0,
                SectionCode = c.c.Sec,
                SortCode = c.Sr2,
                AppBuck = c.c.c.c.grp.Key.AppBuck,
                RevDate = c.c.c.c.grp.Key.RevDate,
                AddToBalance = c.c.c.c.grp.Key.AddToBalance,
                TranType = c.c.c.c.grp.Key.TranType,
                PrintBalanceInd = false
            });
        }
    }
}
