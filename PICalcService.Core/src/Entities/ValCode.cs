/*
 * Maps ValCodes; ValCd names its column, while ValDesc has no ColumnName attribute.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("ValCodes")]
    public class ValCode
    {
        [ColumnName("ValCD")]
        public int ValCd { get; set; }

        public string ValDesc { get; set; }

    }
}
