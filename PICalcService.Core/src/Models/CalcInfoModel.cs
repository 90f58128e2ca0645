using PICalcService.Core.Enums;
using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains calculations for a case.
    /// </summary>
    public class CalcInfoModel
    {
        /// <summary>
        /// Gets or sets the TIN of the case.
        /// </summary>
        public string TaxId { get; set; }

        /// <summary>
        /// Gets or sets the tax type of the case.
        /// </summary>
        public string TaxType { get; set; }

        /// <summary>
        /// Gets or sets the period started date of the case.
        /// </summary>
        public string DateFrom { get; set; }

        /// <summary>
        /// Gets or sets the period end date of the case.
        /// </summary>
        public string DateTo { get; set; }

        /// <summary>
        /// Gets or sets the server to which data belongs (HDW or IMF).
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the due date of the case.
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets the extended due date of the case.
        /// </summary>
        public DateTime ExtendedDueDate { get; set; }

        /// <summary>
        /// Gets or sets the system date of when the return was originally filed in ERCS.
        /// </summary>
        public DateTime ReturnReceivedDate { get; set; }

        /// <summary>
        /// Gets or sets the report created date of the case.
        /// </summary>
        public DateTime ReportDate { get; set; }

        /// <summary>
        /// Gets or sets the cutoff date of the case.
        /// </summary>
        public DateTime RunToDate { get; set; }

        /// <summary>
        /// Gets or sets the tax assessment date of the case.
        /// </summary>
        public DateTime TaxDate { get; set; }

        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        public double TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the transaction code assigned to the case.
        /// </summary>
        public int TransactionCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if interest should be calculated for the case.
        /// </summary>
        public bool RunInterest { get; set; }

        /// <summary>
        /// Gets or sets the SEID used to create the case.
        /// </summary>
        public string Seid { get; set; }

        /// <summary>
        /// Gets or sets the response type.
        /// </summary>
        public TypeOfResponse TypeOfResponse { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use transcript.
        /// </summary>
        public bool UseTranscript { get; set; }
    }
}
