using System;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains estimated individual installment report information.
    /// </summary>
    public class EstIndRepInstallmentsModel
    {
        /// <summary>
        /// Gets or sets the COL_ID column id (ECPA3).
        /// </summary>
        public string ColumnId { get; set; }

        /// <summary>
        /// Gets or sets the INST_PRD_DUE_DT.
        /// </summary>
        public DateTime InstallPrdDueDt { get; set; }

        /// <summary>
        /// Gets or sets the INST_PRD_DUE_AMT.
        /// </summary>
        public double InstallPrdDueAmt { get; set; }

        /// <summary>
        /// Gets or sets the EST_TAX_PAID_WITH.
        /// </summary>
        public double EstTaxPaidWith { get; set; }

        /// <summary>
        /// Gets or sets the EST_TAX_PAID.
        /// </summary>
        public double EstTaxPaid { get; set; }

        /// <summary>
        /// Gets or sets the CRED_ELECT_TRANSFERS.
        /// </summary>
        public double CredElectTransfers { get; set; }

        /// <summary>
        /// Gets or sets the WITHHOLDINGS_PAID.
        /// </summary>
        public double WithholdingsPaid { get; set; }

        /// <summary>
        /// Gets or sets the LINE_12_AMT.
        /// </summary>
        public double Line12Amt { get; set; }

        /// <summary>
        /// Gets or sets the LINE_13_AMT.
        /// </summary>
        public double Line13Amt { get; set; }

        /// <summary>
        /// Gets or sets the LINE_14_AMT.
        /// </summary>
        public double Line14Amt { get; set; }

        /// <summary>
        /// Gets or sets the LINE_15_AMT.
        /// </summary>
        public double Line15Amt { get; set; }

        /// <summary>
        /// Gets or sets the LINE_16_AMT.
        /// </summary>
        public double Line16Amt { get; set; }

        /// <summary>
        /// Gets or sets the UNDERPAY_AMT.
        /// </summary>
        public double UnderpayAmt { get; set; }

        /// <summary>
        /// Gets or sets the OVERPAY_AMT.
        /// </summary>
        public double OverpayAmt { get; set; }

        /// <summary>
        /// Gets or sets the PMTS_AFTER_LAST_PER.
        /// </summary>
        public double PmtsAfterLastPer { get; set; }
    }
}
