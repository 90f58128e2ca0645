/*
 * Tests two report loaders from the application layer against in-memory ListRepository data. The
 * activity-summary cases build one filed return and one result row. They expect a
 * suspended-underpayment row carrying 12.34, whether that amount sits in the row's IntBalance or
 * its AppBlk, and whether or not the module's period is compounded. The failure-to-pay case feeds
 * a one-day month 0 that carries the tax and two later back-to-back months of penalty 5. It
 * expects a single penalty row whose description and month count cover only months 1 and 2.
 */
using PICalcService.Application.Services;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace PICalcService.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// The activity summary of run 1, whose one period starts 01/01/2023 (CCode 2: underpayment, not
        /// compounded; 1: compounded), for a filed return and one result row of bucket 1.
        /// </summary>
        private static List<Report490DataModel> ActivitySummary(int cCode, TranResDll row)
        {
            // Only code 150 has a description and only bucket 1 has report settings (Report05 and
            // Report06 both 1); the remaining reference repositories are empty.
            var summary = new ProcessActivitySummary(new ListRepository<TranCode>(new TranCode { Code = 150, Desc = "Return filed" }),
                new ListRepository<TaxType>(), new ListRepository<ReportBucket>(new ReportBucket { Bucket = 1, Report05 = 1, Report06 = 1 }),
                new ListRepository<ReportList>(), new ListRepository<JurisdictionDefinition>(), new ListRepository<ModStatus>(), new ListRepository<DecRunMethod>());
            // These fields are set here rather than by the caller, so every case falls in run 1
            // and bucket 1. Each covers 06/01 to 06/30/2023, starting on the date of the code 150
            // transaction and after the 01/01/2023 period start.
            row.RunSet = 1; row.AppBuck = 1; row.StartDate = 20230601; row.Date = 20230630;
            return summary.LoadReportTable(new[] { new TranSumDll { ModNo = 1 } },
                new[] { new Tran { ModNo = 1, Code = 150, Excluded = true, Date = new DateTime(2023, 6, 1), Amount = 1000, XRefTaxId = "" } },
                new[] { new ModInfoDll { ModNo = 1, CCode = cCode, CompoundDT = 20230101 } }, new TranTestDll[0], new[] { row }, 1, new DateTime(2024, 12, 31)).ToList();
        }

        /// <summary>Residual interest of a period not compounded and of a compounded one, and a blocked amount.</summary>
        [Theory]
        [InlineData(2, 0, 12.34)]
        [InlineData(1, 0, 12.34)]
        [InlineData(2, 12.34, 0)]
        public void SuspendedRowsKeepTheirAmount(int cCode, double appBlk, double intBalance)
        {
            // Each case puts 12.34 in exactly one of AppBlk and IntBalance and 0 in the other, so
            // passing all three shows the suspended row takes the amount from either field,
            // compounded or not.
            var rows = ActivitySummary(cCode, new TranResDll { AppBlk = appBlk, IntBalance = intBalance });

            // Contains rather than Single, since the summary may hold other rows besides the
            // suspended one.
            Assert.Contains(rows, r => r.TransactionDescription == "Underpay Suspended" && r.ComputedInterestAmount == 12.34);
        }

        [Fact]
        public void ALastMonthThatJoinsTheStretchCountsInItsMonths()
        {
            // The reference data names only what this case touches: transaction code 276, tax type
            // 30 and penalty code 100002.
            var ftp = new ProcessFTP(new ListRepository<TranCode>(new TranCode { Code = 276, Desc = "Failure to pay tax penalty" }),
                new ListRepository<TaxType>(new TaxType { Code = 30, Desc = "1040" }),
                new ListRepository<DecPenalty>(new DecPenalty { Code = 100002, Description = "Failure to Pay" }), new ListRepository<ReportList>());
            // Builds one month with the same dates in both start and both end fields; month 0
            // alone carries the 1000 tax, and every month has a 1000 balance and a 0.005 rate.
            FTPa2Dll Month(int month, int start, int end, double penalty) => new FTPa2Dll
            {
                Month = month, MonthCode = month, StartDate = start, UStartDate = start, EndDate = end, UEndDate = end,
                Tax = month == 0 ? 1000 : 0, Balance = 1000, Rate = 0.005, Penalty = penalty
            };

            // Month 0 is the single day 04/18/2023 with no penalty; months 1 and 2 run 04/19 to
            // 05/18 and 05/19 to 06/18, each with 5. The dictionary gives (100002, 1) the value 3,
            // and the one penalty result of 10 is keyed to penalty 100002, number 1.
            var rows = ftp.LoadReportTable(new[] { Month(0, 20230418, 20230418, 0), Month(1, 20230419, 20230518, 5), Month(2, 20230519, 20230618, 5) },
                new FTPa3Dll[0], new FTPNoticeModel[0], new Dictionary<(int, int), int> { [(100002, 1)] = 3 },
                new[] { new PenaltyResultDll { PenCode = 100002, PenNum = 1, Code = 276, PenDate = 20241231, SuspDate = 20241231, AdjDate = 20241231, PenAmount = 10 } },
                new[] { new FTPCalcModel { PenCode = 100002, PenNum = 1 } }, new Module { IdNo = "123-45-6789", TaxType = 30, TaxYear = 2022, TaxMonth = 12 });

            var penalty = rows.Single(r => r.TransactionDescription.StartsWith("Penalty"));
            // The expected range starts at month 1, not at the penalty-free month 0, and ends with
            // month 2, which follows month 1 without a gap.
            Assert.Equal("Penalty (04/19/2023-06/18/2023)", penalty.TransactionDescription);
            Assert.Equal(2, penalty.CalculationMonthsNum);
            // 10 is both the penalty result's PenAmount and the sum 5 + 5 of the two months.
            Assert.Equal(10, penalty.PenaltyBalanceAmount);
        }
    }
}
