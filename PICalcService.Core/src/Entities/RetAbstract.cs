/*
 * Holds an IrsNo and double IrsAmt for one module and transaction, with NumLoc and a counter.
 */
namespace PICalcService.Core.Entities
{
    public class RetAbstract
    {
        public int ModNo { get; set; }

        public int TxnNo { get; set; }

        public int IrsNo { get; set; }

        public int NumLoc { get; set; }

        public double IrsAmt { get; set; }

        public int TxnCounter { get; set; }
    }
}
