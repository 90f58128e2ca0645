using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the ModStatus table: a status code with a full and an abbreviated description.
    /// </summary>
    [TableName("ModStatus")]
    public class ModStatus
    {
        // <summary>
        /// Gets or sets module status code.
        /// </summary> 
        [ColumnName("ModStat")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets module's status description
        /// </summary>
        [ColumnName("StatDesc")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets module's abbreviation description
        /// </summary>
        [ColumnName("AbbrDesc")]
        public string Abbreviation { get; set; }
    }
}
