/*
 * Maps the ReptBuck table onto a bucket number and fifteen int report columns, Rep01 to Rep15,
 * each bound to a ReportNN property through ColumnName.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    [TableName("ReptBuck")]
    public class ReportBucket
    {
        [ColumnName("Buck")]
        public int Bucket { get; set; }

        /// <summary>
        /// The fifteen columns are separate properties rather than an array. Adding a sixteenth
        /// report therefore needs a new property with its own ColumnName attribute. Each property's
        /// number matches its column's number.
        /// </summary>
        [ColumnName("Rep01")]
        public int Report01 { get; set; }

        [ColumnName("Rep02")]
        public int Report02 { get; set; }

        [ColumnName("Rep03")]
        public int Report03 { get; set; }

        [ColumnName("Rep04")]
        public int Report04 { get; set; }

        [ColumnName("Rep05")]
        public int Report05 { get; set; }

        [ColumnName("Rep06")]
        public int Report06 { get; set; }

        [ColumnName("Rep07")]
        public int Report07 { get; set; }

        [ColumnName("Rep08")]
        public int Report08 { get; set; }

        [ColumnName("Rep09")]
        public int Report09 { get; set; }

        [ColumnName("Rep10")]
        public int Report10 { get; set; }

        [ColumnName("Rep11")]
        public int Report11 { get; set; }

        [ColumnName("Rep12")]
        public int Report12 { get; set; }

        [ColumnName("Rep13")]
        public int Report13 { get; set; }

        [ColumnName("Rep14")]
        public int Report14 { get; set; }

        [ColumnName("Rep15")]
        public int Report15 { get; set; }
    }
}
