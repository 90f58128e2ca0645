using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains failure to pay agreements penalty information.
    /// </summary>
    public class FTPAgreementsModel
    {
        /// <summary>
        /// Gets or sets the penalty identifier.
        /// </summary>
        public int PenCode { get; set; }

        /// <summary>
        /// Gets or sets the penalty item to identify the penalty within the penalty identifier.
        /// </summary>
        public int PenNum { get; set; }

        /// <summary>
        /// Gets or sets the penalty type.
        /// </summary>
        public int PenaltyTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the start date for the agreement.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date for the agreement.
        /// </summary>
        public DateTime EndDate { get; set; }
    }
}
