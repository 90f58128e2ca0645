using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Maps rows of the InterestTbls table; each row gives the rates for one interest table over a
    /// date span.
    /// </summary>
    [TableName("InterestTbls")]
    public class Interest
    {
        /// <summary>
        /// Gets or sets Interest table no.
        /// </summary> 
        [ColumnName("IntNo")]
        public int InterestNo { get; set; }

        /// <summary>
        /// Gets or sets interest table's begin date to filter huge interest table by date
        /// </summary>
        [ColumnName("BegDate")]
        public int BeginDate { get; set; }

        /// <summary>
        /// Gets or sets interest table's end date to filter huge interest table by date
        /// </summary>
        [ColumnName("EndDate")]
        public int EndDate { get; set; }

        /// <summary>
        /// Gets or sets Interest bit mask
        /// </summary>
        [ColumnName("Est")]
        public int Est { get; set; }

        /// <summary>
        /// Gets or sets interest's rate for tax underpayment
        /// </summary>
        [ColumnName("RUnder")]
        public double RUnder { get; set; }

        /// <summary>
        /// Gets or sets interest's rate for last chance underpayment
        /// </summary>
        [ColumnName("RLCU")]
        public double RLCU { get; set; }

        /// <summary>
        /// Gets or sets interest rate for refund overpayment
        /// </summary>
        [ColumnName("ROver")]
        public double ROver { get; set; }

        /// <summary>
        /// Gets or sets interest rate for court determined amount
        /// </summary>
        [ColumnName("RGATT")]
        public double RGATT { get; set; }

        /// <summary>
        /// Gets or sets compounding code (whether interest can be compounded or not)
        /// </summary>
        [ColumnName("CompCD")]
        public int CompCd { get; set; }

        /// <summary>
        /// Gets or sets days code, 365, 366, 360, 3651
        /// </summary>
        [ColumnName("DaysCD")]
        public int DaysCd { get; set; }

        /// <summary>
        /// Read from the CompOP column alongside CompCd.
        /// </summary>
        [ColumnName("CompOP")]
        public int CompOp { get; set; }
    }
}
