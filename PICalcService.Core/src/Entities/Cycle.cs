using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the Cycles table; StartDate and EndDate are julian dates stored as int.
    /// </summary>
    [TableName("Cycles")]
    public class Cycle
    {
        // <summary>
        /// Gets or sets cycle No.
        /// </summary> 
        [ColumnName("CycleNo")]
        public int CycleNo { get; set; }

        /// <summary>
        /// Gets or sets cycle's start date as julian date
        /// </summary>
        [ColumnName("StartDate")]
        public int StartDate { get; set; }

        /// <summary>
        /// Gets or sets cycle's end date as julian date
        /// </summary>
        [ColumnName("EndDate")]
        public int EndDate { get; set; }
    }
}
