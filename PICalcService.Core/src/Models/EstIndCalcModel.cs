namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains estimated individual penalty information.
    /// </summary>
    public class EstIndCalcModel
    {
        /// <summary>
        /// Gets or sets the penalty identifier.
        /// </summary>
        public int PenCode { get; set; }

        /// <summary>
        /// Gets or sets the current year tax amount.
        /// </summary>
        public double CurrentYearTaxAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a prior-year return was filed.
        /// </summary>
        public bool PriorYearReturn { get; set; }

        /// <summary>
        /// Gets or sets the prior year tax amount.
        /// </summary>
        public double PriorYearTaxAmount { get; set; }
    }
}
