/*
 * Maps the TranCanc table, pairing a transaction code TranCD with its RevCD code.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("TranCanc")]
    public class TranCanc
    {
        [ColumnName("TranCD")]
        public int Code { get; set; }

        [ColumnName("RevCD")]
        public int RevCode { get; set; }
    }
}
