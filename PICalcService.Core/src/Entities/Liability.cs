/*
 * Holds one liability amount and its DateTime date for a module and transaction, with a count.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class Liability
    {
        public int ModNo { get; set; }

        public int TxnNo { get; set; }

        public int LiabCnt { get; set; }

        public DateTime LiabDt { get; set; }

        public double LiabAmt { get; set; }
    }
}
