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
            var prepare = new PrepareInputStructuresINCalc(
                new ListRepository<Interest>(
                    new Interest { InterestNo = 1, BeginDate = 20230101, EndDate = 20230630, RUnder = 7, ROver = 6 },
                    new Interest { InterestNo = 1, BeginDate = 20230701, EndDate = 20231231, RUnder = 8, ROver = 7 }),
                new ListRepository<TranCode>(new TranCode { Code = 150, TranType = 10 }, new TranCode { Code = 196, TranType = 30 },
                    new TranCode { Code = 276, TranType = 40 }, new TranCode { Code = 610, TranType = 20 }));
            var module = new Module { ModNo = 1, IntNo = 1, JurCd = 1, IdNo = "123-45-6789" };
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
            // 91 days at 7% to 07/01, 184 days at 8% to the run-to date; the failure to pay penalty
            // bears none, and the assessed 196 is the interest already on the transcript.
            var expected = Math.Round(1000 * (0.07 * 91 + 0.08 * 184) / 365, 2);
            Assert.Equal(expected, q.R901, 2);
            Assert.Equal(10, q.T901);
            Assert.Equal(1050, q.ResPrinc);
            Assert.Equal(new[] { 20230701, 20240101 }, r.TranResOut.Select(t => t.Date));
            Assert.Equal(3, r.TranTestOut.Count());
            Assert.Equal(new[] { 1, 3 }, r.ModInfoOut.Select(m => m.CCode));
        }

        [Fact]
        public void CreditBalanceEarnsOverpaymentInterest()
        {
            var r = Run(Tx(1, 150, new DateTime(2023, 7, 1), 1000), Tx(2, 610, new DateTime(2023, 7, 1), -1500));

            var q = Assert.Single(r.QSumOut);
            Assert.Equal(0, q.R901);
            Assert.Equal(Math.Round(-500 * 0.07 * 184 / 365, 2), q.R902, 2);
            Assert.Equal(3, r.TranResOut.Single().FactorCode);
        }
    }
}
