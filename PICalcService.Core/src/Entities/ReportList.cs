using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the ReportList table; MovesFlag is an int, not a bool, as read from the column.
    /// </summary>
    [TableName("ReportList")]
    public class ReportList
    {
        // <summary>
        /// Gets or sets report no.
        /// </summary> 
        [ColumnName("RepRec")]
        public int Rec { get; set; }

        /// <summary>
        /// Gets or sets report name
        /// </summary>
        [ColumnName("RepName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets report code
        /// </summary>
        [ColumnName("RepCode1")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets report sort
        /// </summary>
        [ColumnName("RepSort")]
        public int Sort { get; set; }

        /// <summary>
        /// Gets or sets report title
        /// </summary>
        [ColumnName("RepTitle")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets whether report required module moves
        /// </summary>
        [ColumnName("MovesFlag")]
        public int MovesFlag { get; set; }
    }
}
