/*
 * Calls the native wrappers directly, without the web layer. WrapperQUAMERAGetData parses raw
 * account text into modules and transactions, EntityDllMapper maps engine records to entities, and
 * WrapperINPenalty runs penalty calculations on input structs. Each input array ends with a
 * default-valued struct. Each test checks the results against numbers worked by hand from its
 * dates, amounts and rates.
 */
using PICalcService.Application.Mappings;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;
using PICalcService.INPenalty;
using PICalcService.QUAMERAGetData;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace PICalcService.Tests
{
    public class NativeTests
    {
        /// <summary>
        /// Reads the one sample file whose path holds "202212 " and ends in the suffix; Single
        /// throws if none or several match.
        /// </summary>
        public static string PlapFile(string suffix) =>
            File.ReadAllText(Directory.GetFiles("../../../../../stubs/plap").Single(f => f.Contains("202212 ") && f.EndsWith(suffix)));

        [Fact]
        public void SampleAccountTextGivesModuleAndTransactions()
        {
            // Only codes 150 and 806 get a transaction type; codes not in this table come back
            // with type 0, as the last transaction assertion shows.
            var input = new InputQUAMERAGetData
            {
                TranCode = new[] { new STranCode { Code = 150, TranType = 10 }, new STranCode { Code = 806, TranType = 20 }, new STranCode() }
            };
            // The two sample files are joined into one ASCII buffer and parsed as a single account
            // text.
            var idrs = Encoding.ASCII.GetBytes(PlapFile("0204") + PlapFile("50525354596062"));

            var response = new WrapperQUAMERAGetData(new ParserQUAMERAGetData())
                .QUAMERAGetData(idrs, new byte[0], input, new InputQUAMERAGetData(), new SValCode[1]);

            var module = Assert.Single(response.Modules);
            Assert.Equal(30, module.TaxType);
            Assert.Equal(2022, module.TaxYear);
            // Transactions come back in this order, not sorted by code.
            Assert.Equal(new[] { 430, 806, 150, 610, 670 }, response.Trans.Select(t => t.Code));
            Assert.Equal(10000, response.Trans.Single(t => t.Code == 150).Amount);
            Assert.Equal(new[] { 0, 20, 10, 0, 0 }, response.Trans.Select(t => t.TranType));
            Assert.Single(response.TinVals);
            Assert.Empty(response.Notices);
        }

        [Fact]
        public void TransactionCountsUnlessTheEngineMarksItExcluded()
        {
            // "T" maps to Excluded true and "F" to false, one entity per engine record in input
            // order.
            var trans = EntityDllMapper.ConvertFromDll<TranDll, Tran>(new[] { new TranDll { UseIncl = "T" }, new TranDll { UseIncl = "F" } });
            Assert.Equal(new[] { true, false }, trans.Select(t => t.Excluded));
        }

        /// <summary>
        /// Builds a fresh wrapper and parser on every call.
        /// </summary>
        private static ResponseINPenalty Run(InputINPenalty input) => new WrapperINPenalty(new ParserINPenalty()).RunPenalty(input);

        [Fact]
        public void FailureToFileAndToPayFollowTheMonthsLate()
        {
            // Three calculations on 1000: 100001 with a return received 06/01, 100002 computed
            // through 09/01, and 100003 with a 2000 notice dated 07/01.
            var input = new InputINPenalty
            {
                PenMains = new[]
                {
                    new SPenMain { PenCode = 100001, CalcNo = 1, DueDate = 20230418, ThruDate = 20991230, RetRecDate = 20230601 },
                    new SPenMain { PenCode = 100002, CalcNo = 1, DueDate = 20230418, ThruDate = 20230901 },
                    new SPenMain { PenCode = 100003, CalcNo = 1, DueDate = 20230418, ThruDate = 20240101 },
                    new SPenMain()
                },
                FTPCalcs = new[]
                {
                    new SFTPCalc { PenNo = 100001, CalcNo = 1, OAssAmt = 1000 },
                    new SFTPCalc { PenNo = 100002, CalcNo = 1, OAssAmt = 1000 },
                    new SFTPCalc { PenNo = 100003, CalcNo = 1, OAssAmt = 1000 },
                    new SFTPCalc()
                },
                FTPNotices = new[] { new SFTPNotice { PenCode = 100003, CalcNo = 1, AssDate = 20230701, PenAmt = 2000 }, new SFTPNotice() }
            };

            var r = Run(input);

            // 04/18 to 06/01 is two months or part months: 10%; 04/18 to 09/01 is five: 2.5%;
            // 07/22 to 01/01 is six: 3% of the notice amount.
            Assert.Equal(new[] { 100.0, 25.0, 60.0 }, r.Results.Select(p => p.PenAmount));
            Assert.Equal(new[] { 166, 276, 276 }, r.Results.Select(p => p.Code));
            // The failure-to-file result is dated on the return's received date, not the due date.
            Assert.Equal(20230601, r.Results.First().PenDate);
            Assert.Equal(4, r.FTFa1.Count());
            Assert.Equal(100.0, r.FTFa1.Last().CumPen);
            Assert.Equal(7, r.FTPa2.Count());
            // The third table starts 21 days after the 07/01 notice date.
            Assert.Equal(20230722, r.FTPa3.First().StartDate);
        }

        [Fact]
        public void FraudAccuracyAndEstimatedTaxPenalties()
        {
            // 102001 and 103001 each apply a rate to an adjustment of 1000; 101002 is the
            // estimated tax calculation with the year's four installment dates and tax figures.
            var input = new InputINPenalty
            {
                PenMains = new[]
                {
                    new SPenMain { PenCode = 102001, CalcNo = 1, DueDate = 20230418 },
                    new SPenMain { PenCode = 103001, CalcNo = 1, DueDate = 20230418 },
                    new SPenMain { PenCode = 101002, CalcNo = 1, DueDate = 20230418, ThruDate = 20240101 },
                    new SPenMain()
                },
                AccCalcs = new[] { new SAccCalc { PenNo = 102001, CalcNo = 1, OAdjAmt = 1000 }, new SAccCalc { PenNo = 103001, CalcNo = 1, OAdjAmt = 1000 }, new SAccCalc() },
                EstIndCalcs = new[] { new SEstIndCalc { PenNo = 101002, CurrTax = 4000, PyrTax = 3200, Per1Dt = 20220415, Per2Dt = 20220615, Per3Dt = 20220915, Per4Dt = 20230115, FormYr = 2022 }, new SEstIndCalc() },
                // Payments of 400 for the first installment and 300 for the third (08/01), and a
                // withholding of 2000, credited a quarter at a time on the due dates.
                EstIndOthers = new[]
                {
                    new SEstIndOther { Type = 2, Qtr = 1, Date = 20220410, Amt = -400 }, new SEstIndOther { Type = 2, Qtr = 3, Date = 20220801, Amt = -300 },
                    new SEstIndOther { Type = 5, Amt = -2000 }, new SEstIndOther()
                },
                RateUnders = new[] { new SRateUnder { BeginDate = 20220101, EndDate = 20221231, RateUnder = 0.05 }, new SRateUnder { BeginDate = 20230101, EndDate = 20231231, RateUnder = 0.07 }, new SRateUnder() }
            };

            var r = Run(input);

            // 750 is 75% and 200 is 20% of the 1000 adjustment; FraudAccuracy repeats the rate and
            // the computed amount.
            Assert.Equal(new[] { 750.0, 200.0 }, r.Results.Take(2).Select(p => p.PenAmount));
            Assert.Equal(new[] { 320, 240 }, r.Results.Take(2).Select(p => p.Code));
            Assert.Equal(new[] { 0.75, 0.2 }, r.FraudAccuracy.Select(f => f.Rate));
            Assert.Equal(new[] { 750.0, 200.0 }, r.FraudAccuracy.Select(f => f.RateComp));
            // The estimated tax result is the last of the three.
            var est = r.Results.Last();
            Assert.Equal(0, est.PenNum);
            Assert.Equal(176, est.Code);
            // Each installment is 800, the prior year's 3200 being less than 90% of 4000. The first
            // is met (400 + 500) with 100 over; the second is 200 short until the 08/01 payment;
            // the third, 200 short, is paid by the fourth's withholding; the fourth stays 500 short
            // until the 04/18/2023 due date.
            var rec1 = r.EstPayInd.Where(e => e.RecType == 1).ToList();
            Assert.Equal(new[] { 1, 2, 3, 4 }, rec1.Select(e => e.InstNo));
            Assert.All(rec1, e => Assert.Equal(800, e.InstAmtDue));
            Assert.Equal(new[] { 900.0, 500, 800, 500 }, rec1.Select(e => e.InstPYAmt));
            Assert.Equal(20221015, rec1[3].QtrStart);
            // Type 2 rows split each underpayment by rate period: QtrStart holds the period's
            // begin date, and Result is amount × rate × days / 365.
            var groups = r.EstPayInd.Where(e => e.RecType == 2).OrderBy(e => e.InstNo).ThenBy(e => e.QtrStart)
                .Select(e => (e.InstNo, e.InstPDate, e.PYMntNo, e.InstAmtDue, e.InstPYAmt, e.QtrStart, e.DaysInQtr, e.Result));
            // Installment 2 is 200 short from 06/15 to 08/01, 47 days at 5%: 200 × 0.05 × 47 / 365
            // = 1.29. Installment 3 runs 108 days to year end at 5% (2.96), then 14 days at 7%
            // (0.54). Installment 4 is 500 for 93 days at 7% (8.92).
            Assert.Equal(new[]
            {
                (1, 20220415, 202204, 0.0, 0.0, 0, 0, 0.0),
                (2, 20220801, 202208, 200, 200, 20220101, 47, 1.29),
                (3, 20230115, 202301, 200, 200, 20220101, 108, 2.96),
                (3, 20230115, 202301, 200, 200, 20230101, 14, 0.54),
                (4, 20230418, 202304, 500, 500, 20230101, 93, 8.92),
            }, groups);
            // The penalty is the sum of the rows: 1.29 + 2.96 + 0.54 + 8.92 = 13.71.
            Assert.Equal(13.71, est.PenAmount, 2);

            // With NPYrRet set, the prior-year figure no longer caps the installments, so each
            // becomes 90% of 4000 over four, which is 900.
            input.EstIndCalcs[0].NPYrRet = 1;
            Assert.All(Run(input).EstPayInd.Where(e => e.RecType == 1), e => Assert.Equal(900, e.InstAmtDue));
        }
    }
}
