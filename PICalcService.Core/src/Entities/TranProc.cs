/*
 * Reads only Code, EffectiveDate and Interest from TranCode columns. The eight over, under and IRS
 * fields carry IgnoreFromXml(0) and name no column.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// The table name matches TranCode's, so both types map rows of one table.
    /// </summary>
    [TableName("TranCode")]
    public class TranProc
    {
        // <summary>
        /// Gets or sets transaction code.
        /// </summary> 
        [ColumnName("TranCD")]
        public int Code { get; set; }

        [ColumnName("EffDate")]
        public int EffectiveDate { get; set; }

        [ColumnName("Interest")]
        public int Interest { get; set; }

        [IgnoreFromXml(0)]
        public int OverStat { get; set; }

        [IgnoreFromXml(0)]
        public int OverBase { get; set; }

        [IgnoreFromXml(0)]
        public int UndStat { get; set; }

        [IgnoreFromXml(0)]
        public int UndBase { get; set; }

        [IgnoreFromXml(0)]
        public int IrsAsses { get; set; }

        [IgnoreFromXml(0)]
        public int IrsABase { get; set; }

        [IgnoreFromXml(0)]
        public int IrsRef { get; set; }

        [IgnoreFromXml(0)]
        public int IrsRBase { get; set; }
    }
}
