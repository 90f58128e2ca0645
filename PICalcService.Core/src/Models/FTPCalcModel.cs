using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains failure to pay penalty information.
    /// </summary>
    public class FTPCalcModel
    {
        /// <summary>
        /// Gets or sets the section code (penalty identifier).
        /// </summary>
        public int PenCode { get; set; }

        /// <summary>
        /// Gets or sets the penalty item to identify the penalty within the penalty identifier.
        /// </summary>
        public int PenNum { get; set; }

        /// <summary>
        /// Gets or sets the installment agreement indicator of the penalty.
        /// </summary>
        public bool Instagr { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if the penalty is for fraudulent transactions.
        /// </summary>
        public bool Fraud { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the penalty was issued for certain non-income tax returns.
        /// </summary>
        public bool Incret { get; set; }

        /// <summary>
        /// Gets or sets the assessment amount of the penalty.
        /// </summary>
        public double TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the assessment date of the penalty.
        /// </summary>
        public DateTime TaxDate { get; set; }

        /// <summary>
        /// Gets or sets the return due date of the penalty.
        /// </summary>
        public DateTime ReturnDueDate { get; set; }

        /// <summary>
        /// Gets or sets the run to date of the penalty.
        /// </summary>
        public DateTime RunToDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if bankruptcy is attached to the penalty.
        /// </summary>
        public bool BankAgr { get; set; }
    }
}
