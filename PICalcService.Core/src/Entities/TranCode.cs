/*
 * Maps the TranCode table, one row per transaction code. Each row holds a description, DbCrSign,
 * type, suspension code and further settings held as ints and strings.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("TranCode")]
    public class TranCode
    {
        // <summary>
        /// Gets or sets transaction code.
        /// </summary> 
        [ColumnName("TranCD")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets transaction description
        /// </summary>
        [ColumnName("sDesc")]
        public string Desc { get; set; }

        /// <summary>
        /// Gets or sets Dr/Cr sign
        /// </summary>
        [ColumnName("DBCR")]
        public int DbCrSign { get; set; }

        [ColumnName("TranType")]
        public int TranType { get; set; }

        [ColumnName("SuspCD")]
        public int SuspCode { get; set; }
        
        /// <summary>
        /// ProgCode carries IgnoreFromXml(0) instead of ColumnName, so unlike its neighbours it
        /// names no column.
        /// </summary>
        [IgnoreFromXml(0)]
        public int ProgCode { get; set; }

        [ColumnName("GATTWD")]
        public int GattWd { get; set; }

        [ColumnName("UsedFor")]
        public string UsedFor { get; set; }

        /// <summary>
        /// EffDate is stored as an int, like the other dates in the table-mapped types.
        /// </summary>
        [ColumnName("EffDate")]
        public int EffectiveDate { get; set; }

        [ColumnName("Interest")]
        public int Interest { get; set; }

        [ColumnName("cMemo")]
        public string cMemo { get; set; }
    }
}
