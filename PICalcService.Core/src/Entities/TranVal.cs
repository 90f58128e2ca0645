/*
 * Holds a value code with current Value and OrigVal strings for a module's transaction.
 */
namespace PICalcService.Core.Entities
{
    public class TranVal
    {
        public int ModNo { get; set; }

        public int TxnNo { get; set; }

        public int ValCd { get; set; }

        public string Value { get; set; }

        public string OrigVal { get; set; }
    }
}
