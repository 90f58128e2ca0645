/*
 * Runs the interest calculation end to end. PrepareInputStructuresINCalc turns transactions into
 * input structures using two half-year 2023 rate rows and four transaction codes. WrapperINCalc,
 * with ParserINCalc, computes them and returns result tables. One case checks that interest on a
 * balance due splits at the 07/01 rate change and what the balance rows hold. The other checks
 * that a payment made before a late return earns overpayment interest only from the return's date.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using PICalcService.INCalc;
using System;
using System.Linq;
using Xunit;

namespace PICalcService.Tests
{
    public class INCalcTests
    {
        private static Core.Responses.ResponseINCalc Run(params Tran[] trans)
        {
            // Interest table 1 has rates of 7 under and 6 over for January to June 2023, and 8 and
            // 7 for July to December; codes 150, 196, 276 and 610 get types 10, 30, 40 and 20.
            var prepare = new PrepareInputStructuresINCalc(
                new ListRepository<Interest>(
                    new Interest { InterestNo = 1, BeginDate = 20230101, EndDate = 20230630, RUnder = 7, ROver = 6 },
                    new Interest { InterestNo = 1, BeginDate = 20230701, EndDate = 20231231, RUnder = 8, ROver = 7 }),
                new ListRepository<TranCode>(new TranCode { Code = 150, TranType = 10 }, new TranCode { Code = 196, TranType = 30 },
                    new TranCode { Code = 276, TranType = 40 }, new TranCode { Code = 610, TranType = 20 }));
            var module = new Module { ModNo = 1, IntNo = 1, JurCd = 1, IdNo = "123-45-6789" };
            // The single penalty result links penalty code 100002 to transaction code 276, the
            // failure to pay penalty of the first test.
            var (input, penalties) = prepare.GetStructsINCalc(trans, 1, 20240101, 1, module, new CalcInfoModel(),
                new[] { new PenaltyResultDll { PenCode = 100002, Code = 276 } });
            return new WrapperINCalc(new ParserINCalc()).RunComps(input, penalties);
        }

        private static Tran Tx(int no, int code, DateTime date, double amount) =>
            new Tran { ModNo = 1, TxnNo = no, Code = code, Date = date, Amount = amount, Excluded = true };

        [Fact]
        public void InterestOnABalanceDueSplitsAtTheRateChange()
        {
            var r = Run(Tx(1, 150, new DateTime(2023, 4, 1), 1000), Tx(2, 196, new DateTime(2023, 5, 1), 10),
                Tx(3, 276, new DateTime(2023, 5, 1), 50));

            var q = Assert.Single(r.QSumOut);
            // At 7% to 05/01 and on to 06/30, at 8% from 07/01 through 12/31, the last day of the
            // rates; the failure to pay penalty bears none, and the assessed 196 is the interest
            // already on the transcript. The total is that of the rounded rows.
            var expected = Math.Round(1000 * 0.07 * 30 / 365, 2) + Math.Round(1000 * 0.07 * 60 / 365, 2) + Math.Round(1000 * 0.08 * 184 / 365, 2);
            Assert.Equal(expected, q.R901, 2);
            Assert.Equal(10, q.T901);
            // 1050 is the 1000 tax plus the 50 penalty; the 10 of code 196 is not in it.
            Assert.Equal(1050, q.ResPrinc);
            var interest = r.TranResOut.Where(t => t.StartDate != 0).ToList();
            // Each interest row starts on the day the one before it ends, at 05/01 and 06/30.
            Assert.Equal(new[] { 20230401, 20230501, 20230630 }, interest.Select(t => t.StartDate));
            Assert.Equal(new[] { 20230501, 20230630, 20231231 }, interest.Select(t => t.Date));
            Assert.Equal(expected, interest.Sum(t => t.IntBalance), 2);
            // A balance row on each transaction date and interest row end: the balance before and
            // after that day's transactions.
            Assert.Equal(new[] { (20230401, 0.0, 1000.0), (20230501, 1000, 1050), (20230630, 1050, 1050), (20231231, 1050, 1050) },
                r.TranResOut.Where(t => t.StartDate == 0).Select(t => (t.Date, t.CloseBalance, t.CloseAppEvent)));
            Assert.Equal(3, r.TranTestOut.Count());
            Assert.Equal(new[] { 2, 4 }, r.ModInfoOut.Select(m => m.CCode));
        }

        [Fact]
        public void PaymentBeforeTheDueDateEarnsOverpaymentInterestOnlyFromTheLateReturn()
        {
            // The return is dated 08/01 with an AdjDate of 07/01; the 1500 payment on 04/15 is 500
            // more than the 1000 due.
            var r = Run(new Tran { ModNo = 1, TxnNo = 1, Code = 150, Date = new DateTime(2023, 8, 1), AdjDate = new DateTime(2023, 7, 1), Amount = 1000, Excluded = true },
                Tx(2, 610, new DateTime(2023, 4, 15), -1500));

            var q = Assert.Single(r.QSumOut);
            Assert.Equal(0, q.R901);
            // 152 days from 08/01 to 12/31, at the second half's overpayment rate of 7 on 500,
            // gives -14.58; nothing is owed, so R901 is 0.
            Assert.Equal(Math.Round(-500 * 0.07 * 152 / 365, 2), q.R902, 2);
            Assert.Equal(3, r.TranResOut.Single(t => t.StartDate != 0).FactorCode);
            // Every test row takes the return's AdjDate, 07/01, not its 08/01 date.
            Assert.All(r.TranTestOut, t => Assert.Equal(20230701, t.Date));
        }
    }
}
