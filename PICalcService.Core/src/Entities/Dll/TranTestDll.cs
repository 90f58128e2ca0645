/*
 * Flat transaction record with integer dates and codes and a double Amount, holding as ints what
 * Tran holds as DateTime.
 */
namespace PICalcService.Core.Entities.Dll
{
    public class TranTestDll
    {
        public int TxnNo { get; set; }

        public int ModNo { get; set; }

        public int Date { get; set; }

        public int TranType { get; set; }

        public int TranCode { get; set; }

        public int SpecCode { get; set; }

        public int CompType { get; set; }

        public double Amount { get; set; }

        public int IntRvDate { get; set; }
    }
}
