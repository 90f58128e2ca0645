using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the DecPenalty table, where a penalty code carries a description and an
    /// ordering value.
    /// </summary>
    [TableName("DecPenalty")]
    public class DecPenalty
    {
        // <summary>
        /// Gets or sets Penalty code.
        /// </summary> 
        [ColumnName("PenCD")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets penalty description
        /// </summary>
        [ColumnName("sDesc")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets penalty order
        /// </summary>
        [ColumnName("iOrder")]
        public int Order { get; set; }
    }
}
