/*
 * Tests the penalty module's text parser and its input preparation. The parser test marshals
 * framed, tab-separated tables into a BSTR and expects the named tables to be filled and the rest
 * empty. The preparation test gives an estimated-tax case with three payments and one withholding
 * for tax year 2022. It checks the installment dates, the quarter and type each payment is sorted
 * into, the carried prior-year amounts and the rate as a fraction. It also checks that each output
 * table closes with a default row.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Enums;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using PICalcService.INPenalty;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace PICalcService.Tests
{
    public class INPenaltyTests
    {
        [Fact]
        public void ParserReadsNamedTablesAndLeavesOthersEmpty()
        {
            // Each table sits between an @|~name line and a ~@|name line. The one pen_res row has
            // columns the assertions read as penalty code, a 1, date, amount and transaction code,
            // then two zeros; frdacc has no rows.
            var text = "@|~pen_res.csv\r\n100001\t1\t20230418\t125.5\t166\t0\t0\r\n~@|pen_res.csv\r\n"
                + "@|~frdacc.csv\r\n~@|frdacc.csv\r\n";
            // ParserCSV reads from a BSTR pointer, and the finally frees it even when an assertion
            // fails.
            var bstr = Marshal.StringToBSTR(text);
            try
            {
                var response = new ParserINPenalty().ParserCSV(bstr);
                var row = Assert.Single(response.Results);
                Assert.Equal(100001, row.PenCode);
                Assert.Equal(20230418, row.PenDate);
                Assert.Equal(125.5, row.PenAmount);
                Assert.Equal(166, row.Code);
                // frdacc is present but empty, while FTFa1 and EstPayInd are absent; all three are
                // expected as empty collections, not null.
                Assert.Empty(response.FraudAccuracy);
                Assert.Empty(response.FTFa1);
                Assert.Empty(response.EstPayInd);
            }
            finally { Marshal.FreeBSTR(bstr); }
        }

        [Fact]
        public void PrepareSortsPaymentsIntoQuartersAndEndsEveryTableWithDefault()
        {
            // There are no DecInterest rows, and one 7% rate row covers all of 2023.
            var prepare = new PrepareInputStructuresINPenalty(new ListRepository<DecInterest>(),
                new ListRepository<Interest>(new Interest { InterestNo = 1, BeginDate = 20230101, EndDate = 20231231, RUnder = 7 }));
            var module = new Module { ModNo = 1, TaxYear = 2022, TaxMonth = 12, IntNo = 1, JurCd = 1 };
            Tran Tx(int no, int code, DateTime date, double amount) =>
                new Tran { ModNo = 1, TxnNo = no, Code = code, Date = date, Amount = amount, Excluded = true };
            // The code 430 rows are the payments sorted into quarters; the 806 row is the
            // withholding.
            var trans = new[]
            {
                Tx(1, 430, new DateTime(2022, 4, 20), -100),   // within 7 days of 04/15: quarter 1
                Tx(2, 430, new DateTime(2022, 6, 23), -200),   // 8 days after 06/15: quarter 3
                Tx(3, 430, new DateTime(2023, 2, 1), -300),    // after the last installment window: quarter 5
                Tx(4, 806, new DateTime(2023, 4, 15), -400),
            };
            var input = new InputProcessModel
            {
                CalcInfo = new CalcInfoModel { DueDate = new DateTime(2023, 4, 18), RunToDate = new DateTime(2024, 1, 1) },
                PenMains = new[] { new PenMainModel { PenCode = 101002, PenaltyType = PenaltyType.EstIndCalc } },
                FTPCalcs = new FTPCalcModel[0], FTPNotices = new FTPNoticeModel[0],
                FTPAgreements = new FTPAgreementsModel[0], AccCalcs = new AccCalcModel[0],
                EstInd = new EstIndCalcModel { PenCode = 101002, CurrentYearTaxAmount = 4000, PriorYearTaxAmount = 3000, PriorYearReturn = true }
            };
            var response = new ResponseProcessQUAMERAGetData { Modules = new[] { module }, Trans = trans, TranVals = new TranVal[0] };

            var (structs, models) = prepare.GetStructsINPenalty(input, response);

            // These are the installment dates for a tax year ending 12/2022: 04/15, 06/15 and
            // 09/15/2022, then 01/15/2023.
            Assert.Equal(new[] { 20220415, 20220615, 20220915, 20230115 },
                new[] { structs.EstIndCalcs[0].Per1Dt, structs.EstIndCalcs[0].Per2Dt, structs.EstIndCalcs[0].Per3Dt, structs.EstIndCalcs[0].Per4Dt });
            // The withholding gets quarter 0 and type 5, while the payments get type 2.
            Assert.Equal(new[] { 1, 3, 5, 0 }, structs.EstIndOthers.Take(4).Select(o => o.Qtr));
            Assert.Equal(new[] { 2, 2, 2, 5 }, structs.EstIndOthers.Take(4).Select(o => o.Type));
            Assert.Equal(new[] { EstIndOtherType.Payments, EstIndOtherType.Payments, EstIndOtherType.Payments, EstIndOtherType.Witholdings },
                models.Select(m => m.Type).ToArray());
            // PriorYearTaxAmount passes through as PyrTax, and PriorYearReturn true gives NPYrRet
            // 0.
            Assert.Equal(3000, structs.EstIndCalcs[0].PyrTax);
            Assert.Equal(0, structs.EstIndCalcs[0].NPYrRet);
            // The rate of 7 is stored as the fraction 0.07.
            Assert.Equal(0.07, structs.RateUnders[0].RateUnder, 6);
            // The run-to date 01/01/2024 becomes the yyyymmdd number 20240101.
            Assert.Equal(20240101, structs.PenMains[0].ThruDate);
            // The last row of each table is a default one: penalty code 0 here, and type 0 and
            // begin date 0 below.
            Assert.Equal(0, structs.PenMains.Last().PenCode);
            Assert.Equal(0, structs.EstIndOthers.Last().Type);
            Assert.Equal(0, structs.RateUnders.Last().BeginDate);
            // One module goes in and two rows come out: the module and the closing default row.
            Assert.Equal(2, structs.Modules.Length);
        }
    }
}
