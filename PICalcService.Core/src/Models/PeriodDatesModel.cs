using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains period dates.
    /// </summary>
    public class PeriodDatesModel
    {
        /// <summary>
        /// Gets or sets the period date 1.
        /// </summary>
        public DateTime PeriodDT1 { get; set; }

        /// <summary>
        /// Gets or sets the period date 2.
        /// </summary>
        public DateTime PeriodDT2 { get; set; }

        /// <summary>
        /// Gets or sets the period date 3.
        /// </summary>
        public DateTime PeriodDT3 { get; set; }

        /// <summary>
        /// Gets or sets the period date 4.
        /// </summary>
        public DateTime PeriodDT4 { get; set; }
    }
}
