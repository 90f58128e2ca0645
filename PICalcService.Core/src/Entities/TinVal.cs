/*
 * Holds a value code and string value for an IdNo and period.
 */
namespace PICalcService.Core.Entities
{
    public class TinVal
    {
        public string IdNo { get; set; }

        public int ValCd { get; set; }

        public string Value { get; set; }

        public int Period { get; set; }
    }
}
