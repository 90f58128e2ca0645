/*
 * Holds one notice row for a module with its type, cycle, amount and counter. NotType and several
 * codes are strings, while NotAoCd and NotSuppCd are ints.
 */
namespace PICalcService.Core.Entities
{
    public class Notice
    {
        public int ModNo { get; set; }

        public string NotType { get; set; }

        public int NotAoCd { get; set; }

        public int NotCyc { get; set; }

        public string NotSrcCd { get; set; }

        public double NotAmt { get; set; }

        public int NotSuppCd { get; set; }

        public string SecTDASelCd { get; set; }

        public int DisChkReasCd { get; set; }

        public string UnallowCd { get; set; }

        public string NonfilerCd { get; set; }

        public int NotCdCounter { get; set; }
    }
}
