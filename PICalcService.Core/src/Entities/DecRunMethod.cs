using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the DecRunMeth table, which gives a description for each run method number.
    /// </summary>
    [TableName("DecRunMeth")]
    public class DecRunMethod
    {
        // <summary>
        /// Gets or sets Run method no
        /// </summary> 
        [ColumnName("RMNo")]
        public int RunMethodNo { get; set; }

        /// <summary>
        /// Gets or sets Run method description
        /// </summary>
        [ColumnName("sDesc")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets comments code
        /// </summary>
        [ColumnName("Comments")]
        public string Comments { get; set; }
    }
}
