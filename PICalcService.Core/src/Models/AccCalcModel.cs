using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains accuracy related penalty information.
    /// </summary>
    public class AccCalcModel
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
        /// Gets or sets the penalty rate.
        /// </summary>
        public double PenRate { get; set; }

        /// <summary>
        /// Gets or sets the assessed amount.
        /// </summary>
        public double TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the tax assessment date.
        /// </summary>
        public DateTime TaxDate { get; set; }
    }
}
