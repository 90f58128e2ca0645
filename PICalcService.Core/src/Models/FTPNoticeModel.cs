using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains failure to pay notice penalty information.
    /// </summary>
    public class FTPNoticeModel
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
        /// Gets or sets the assessment date of the penalty.
        /// </summary>
        public DateTime AssesmentDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if notice was sent with a levy.
        /// </summary>
        public bool Levy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if the notice was sent with jeopardy.
        /// </summary>
        public bool Jeopardy { get; set; }

        /// <summary>
        /// Gets or sets the total amount of the penalty.
        /// </summary>
        public double TotalAmount { get; set; }
    }
}
