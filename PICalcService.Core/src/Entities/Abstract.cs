/*
 * Holds an AbstNo and AbstAmt for one ModNo and TxnNo pair, plus an AbstCounter.
 */
namespace PICalcService.Core.Entities
{
    public class Abstract
    {
        public int ModNo { get; set; }

        public int TxnNo { get; set; }

        public string AbstNo { get; set; }

        public double AbstAmt { get; set; }

        public int AbstCounter { get; set; }
    }
}
