using PICalcService.Core.Enums;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains the estimated individual other information.
    /// 
    /// A list of these items will be provided with the following FORM values:
    ///    FORM record 31 7-9, 11-13 and 15-16 for EICs (44)
    ///    FORM record 31 22-27 for Line 9 (40)
    ///    FORM record 31 28-33 for Line 13 (48)
    ///    FORM record 12 27-32 for 40-44
    ///    FORM record 12 33-34, 35-49 for 48
    /// </summary>
    public class EstIndOtherModel
    {
        /// <summary>
        /// Gets or sets the module number. Sequence assigned to account transcript from IMF/BMF.
        /// </summary>
        public int ModNo { get; set; }

        /// <summary>
        /// Gets or sets the quarter.
        /// </summary>
        public int Quarter { get; set; }

        /// <summary>
        /// Gets or sets the transaction number for the current year tax table. Reference Only.
        /// </summary>
        public int TxnNo { get; set; }

        /// <summary>
        /// Gets or sets the type (from).
        /// </summary>
        public EstIndOtherType Type { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        public double Amount { get; set; }
    }
}
