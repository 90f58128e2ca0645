using PICalcService.Core.Enums;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains the overall penalty class information. PenMainModel
    /// </summary>
    public class PenMainModel
    {
        /// <summary>
        /// Gets or sets the penalty section.
        /// </summary>
        public string PenSection { get; set; }

        /// <summary>
        /// Gets or sets the penalty code.
        /// </summary>
        public int PenCode { get; set; }

        /// <summary>
        /// Gets or sets the penalty number.
        /// </summary>
        public int PenNum { get; set; }

        /// <summary>
        /// Gets or sets the penalty type.
        /// </summary>
        public PenaltyType PenaltyType { get; set; }

        /// <summary>
        /// Gets or sets the total subject to penalty amount.
        /// </summary>
        public double SubjectPenaltyAmt { get; set; }

        /// <summary>
        /// Gets or sets the amount previously assessed.
        /// </summary>
        public double PreviouslyAssessedAmount { get; set; }

        /// <summary>
        /// Gets or sets the total frozen refund amount.
        /// </summary>
        public double TotalFrozenRefundAmt { get; set; }

        /// <summary>
        /// Gets or sets the amount not penalized.
        /// </summary>
        public double AdjustmentNotPenalizedAmt { get; set; }
    }
}
