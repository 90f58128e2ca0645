using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the RunMeths table; several rows can share one RMNo, and Order sequences them.
    /// </summary>
    [TableName("RunMeths")]
    public class RunMethod
    {
        // <summary>
        //Gets or sets Run method id
        /// </summary> 
        [ColumnName("RMNo")]
        public int RunMethodNo { get; set; }

        /// <summary>
        /// Gets or sets computation method
        /// </summary>
        [ColumnName("CompMeth")]
        public int ComputationMethod { get; set; }

        /// <summary>
        /// Gets or sets computation type
        /// </summary>
        [ColumnName("CompType")]
        public int ComputationType { get; set; }

        /// <summary>
        /// Gets or sets run method's order
        /// </summary>
        [ColumnName("Order")]
        public int Order { get; set; }

        /// <summary>
        /// Bucket, Excess and SubBucket are read from their columns as plain ints.
        /// </summary>
        [ColumnName("Bucket")]
        public int Bucket { get; set; }

        [ColumnName("Excess")]
        public int Excess { get; set; }

        [ColumnName("SubBuck")]
        public int SubBucket { get; set; }
    }
}
