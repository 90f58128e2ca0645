/*
 * Maps one row of the DecIntTbls table onto properties through the TableName and ColumnName
 * attributes, with no behaviour of its own. Header and offset settings are strings, the four Diff
 * values are doubles, and dates and times are plain ints.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("DecIntTbls")]
    public class DecInterest
    {
        [ColumnName("JurCD")]
        public int JurCd { get; set; }

        [ColumnName("IntNo")]
        public int IntNo { get; set; }

        [ColumnName("HdrUnd")]
        public string HdrUnd { get; set; }

        [ColumnName("HdrLCU")]
        public string HdrLCU { get; set; }

        [ColumnName("HdrOvr")]
        public string HdrOvr { get; set; }

        [ColumnName("HdrGATT")]
        public string HdrGATT { get; set; }

        [ColumnName("CalcOff")]
        public string CalcOff { get; set; }

        [ColumnName("Diff1")]
        public double Diff1 { get; set; }

        [ColumnName("Diff2")]
        public double Diff2 { get; set; }

        [ColumnName("Diff3")]
        public double Diff3 { get; set; }

        [ColumnName("Diff4")]
        public double Diff4 { get; set; }

        [ColumnName("ByQtr")]
        public int ByQtr { get; set; }

        /// <summary>
        /// The property name differs from its column sDesc; only the attribute string carries the
        /// column name.
        /// </summary>
        [ColumnName("sDesc")]
        public string Desc { get; set; }

        [ColumnName("Comm")]
        public string Comm { get; set; }

        /// <summary>
        /// Likewise SpecCs is bound to the column SpecCDs, not to a column named after the
        /// property.
        /// </summary>
        [ColumnName("SpecCDs")]
        public string SpecCs { get; set; }

        /// <summary>
        /// File date and time are stored as separate ints, not as one DateTime.
        /// </summary>
        [ColumnName("IntFileDate")]
        public int IntFileDate { get; set; }

        [ColumnName("IntFileTime")]
        public int IntFileTime { get; set; }
    }
}
