/*
 * Pairs a module number with one value code and its string value.
 */
namespace PICalcService.Core.Entities
{
    public class ModVal
    {
        public int ModNo { get; set; }

        public int ValCd { get; set; }

        public string Value { get; set; }
    }
}
