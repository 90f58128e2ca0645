/*
 * Holds one flat result row as plain numbers. RunSet, AppBuck and the three dates are ints.
 * OpenBalance, AppEvent, EqualAdj and AppBlk are opening figures. IntBalance, IntFactor,
 * FactorCode and NewInt are interest figures, and the Close fields close the row.
 */
namespace PICalcService.Core.Entities.Dll
{
    public class TranResDll
    {
        public int RunSet { get; set; }

        public int AppBuck { get; set; }

        /// <summary>
        /// Date, StartDate and RevDate are ints, unlike the DateTime dates in the Entities
        /// namespace.
        /// </summary>
        public int Date { get; set; }

        public int StartDate { get; set; }

        public int RevDate { get; set; }

        public double OpenBalance { get; set; }

        public double AppEvent { get; set; }

        public double EqualAdj { get; set; }

        public double AppBlk { get; set; }

        public double IntBalance { get; set; }

        public double IntFactor { get; set; }

        public int FactorCode { get; set; }

        public double NewInt { get; set; }

        public double AppAmount { get; set; }

        /// <summary>
        /// The Close fields mirror the opening ones, but nothing in this type enforces any sum
        /// between them.
        /// </summary>
        public double CloseBalance { get; set; }

        public double CloseAppEvent { get; set; }

        public double CloseAdjBalance { get; set; }

        public double CloseAdjThrs { get; set; }

        public double CPNEvent { get; set; }

        public double CloseEqualAdj { get; set; }

        public double CloseAppBlk { get; set; }

        public double CloseAppBlk2 { get; set; }

        public double Balance { get; set; }

        public double Apply { get; set; }
    }
}
