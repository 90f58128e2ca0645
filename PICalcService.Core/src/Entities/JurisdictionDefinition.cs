using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the JurisDef table; RunMethod holds the RMNo that links a jurisdiction to its
    /// run methods.
    /// </summary>
    [TableName("JurisDef")]
    public class JurisdictionDefinition
    {
        // <summary>
        /// Gets or sets Jurisdiction code.
        /// </summary> 
        [ColumnName("JurCD")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets Jurisdiction abbreviation
        /// </summary>
        [ColumnName("Abbr")]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Gets or sets Jurisdiction description
        /// </summary>
        [ColumnName("sDesc")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets Jurisdiction run method no
        /// </summary>
        [ColumnName("RMNo")]
        public int RunMethod { get; set; }
    }
}
