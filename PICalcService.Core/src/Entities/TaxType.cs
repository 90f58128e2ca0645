/*
 * Maps the TaxType table; each row gives a tax type code within a jurisdiction, with its
 * description, DueDay, DueMonth and DefIntTbl.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("TaxType")]
    public class TaxType
    {
        [ColumnName("JurCD")]
        public int JurCD { get; set; }

        /// <summary>
        /// The TaxType column binds to Code here, not to a property named TaxType.
        /// </summary>
        [ColumnName("TaxType")]
        public int Code { get; set; }

        [ColumnName("sDesc")]
        public string Desc { get; set; }

        [ColumnName("DueDay")]
        public int DueDay { get; set; }

        [ColumnName("DueMonth")]
        public int DueMonth { get; set; }

        [ColumnName("DefIntTbl")]
        public int DefIntTbl { get; set; }
    }
}
