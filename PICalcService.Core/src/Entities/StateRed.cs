/*
 * Holds a StateCd and CredRedAmt for a module and transaction, with a string PrimSecCd and a
 * counter.
 */
namespace PICalcService.Core.Entities
{
    public class StateRed
    {
        public int ModNo { get; set; }

        public int TxnNo { get; set; }

        public string StateCd { get; set; }

        public double CredRedAmt { get; set; }

        public string PrimSecCd { get; set; }

        public int TxnCounter { get; set; }
    }
}
