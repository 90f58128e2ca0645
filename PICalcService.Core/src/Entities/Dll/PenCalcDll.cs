
/*
 * Four separate record classes of int and double properties, all starting at zero, with no
 * methods, no shared base type and no checks. FraudAccuracyDll stands alone. FTPa3Dll, FTPa2Dll
 * and FTFa1Dll repeat one row layout of date ints, month fields and tax, payment, balance, rate
 * and penalty amounts, and differ only in a few extra fields. Each class declares the repeated
 * fields itself, so a change to that layout has to be made in all three.
 */
namespace PICalcService.Core.Entities.Dll
{
    /// <summary>
    /// Six of these fields are int dates (DueDate, ExtDate, NotDate, ThruDate, TaxAssDate, RunTo)
    /// sitting beside the rate and amount doubles; the dates carry no format of their own.
    /// </summary>
    public class FraudAccuracyDll
    {
        public int PenCode { get; set; } = 0;
        public int PenNum { get; set; } = 0;
        public int DueDate { get; set; } = 0;
        public int ExtDate { get; set; } = 0;
        public int NotDate { get; set; } = 0;
        public int ThruDate { get; set; } = 0;
        public double Rate { get; set; } = 0.00;
        public double Tot { get; set; } = 0.00;
        public double TotTax { get; set; } = 0.00;
        public double RateComp { get; set; } = 0.00;
        public double IntPre { get; set; } = 0.00;
        public double IntPost { get; set; } = 0.00;
        public double IntRate { get; set; } = 0.00;
        public double IntComp { get; set; } = 0.00;
        public double PenRes { get; set; } = 0.00;
        public int TaxAssDate { get; set; } = 0;
        public int RunTo { get; set; } = 0;
    }

    /// <summary>
    /// Same layout as FTPa2Dll, with PNum and NotDate added in front.
    /// </summary>
    public class FTPa3Dll
    {
        public int PNum { get; set; } = 0;
        public int NotDate { get; set; } = 0;
        public int StartDate { get; set; } = 0;
        public int EndDate { get; set; } = 0;
        public int UStartDate { get; set; } = 0;
        public int UEndDate { get; set; } = 0;
        public int Month { get; set; } = 0;
        public int MonthCode { get; set; } = 0;
        public double Tax { get; set; } = 0.00;
        /// <summary>
        /// CumTax, CumPmts, Balance, TotRate and CumPen are ordinary setters. Nothing here keeps
        /// them in step with Tax, Payments, Rate or Penalty, so any running totals must be kept by
        /// the caller.
        /// </summary>
        public double CumTax { get; set; } = 0.00;
        public double Payments { get; set; } = 0.00;
        public double CumPmts { get; set; } = 0.00;
        public double Balance { get; set; } = 0.00;
        public double Rate { get; set; } = 0.00;
        public double TotRate { get; set; } = 0.00;
        public double Penalty { get; set; } = 0.00;
        public double CumPen { get; set; } = 0.00;
    }
    public class FTPa2Dll
    {
        public int StartDate { get; set; } = 0;
        public int EndDate { get; set; } = 0;
        public int UStartDate { get; set; } = 0;
        public int UEndDate { get; set; } = 0;
        public int Month { get; set; } = 0;
        public int MonthCode { get; set; } = 0;
        public double Tax { get; set; } = 0.00;
        public double CumTax { get; set; } = 0.00;
        public double Payments { get; set; } = 0.00;
        public double CumPmts { get; set; } = 0.00;
        public double Balance { get; set; } = 0.00;
        public double Rate { get; set; } = 0.00;
        public double TotRate { get; set; } = 0.00;
        public double Penalty { get; set; } = 0.00;
        public double CumPen { get; set; } = 0.00;
    }
    /// <summary>
    /// Same layout as FTPa2Dll, with InitPen and A2Pen inserted before Penalty.
    /// </summary>
    public class FTFa1Dll
    {
        public int StartDate { get; set; } = 0;
        public int EndDate { get; set; } = 0;
        public int UStartDate { get; set; } = 0;
        public int UEndDate { get; set; } = 0;
        public int Month { get; set; } = 0;
        public int MonthCode { get; set; } = 0;
        public double Tax { get; set; } = 0.00;
        public double CumTax { get; set; } = 0.00;
        public double Payments { get; set; } = 0.00;
        public double CumPmts { get; set; } = 0.00;
        public double Balance { get; set; } = 0.00;
        public double Rate { get; set; } = 0.00;
        public double TotRate { get; set; } = 0.00;
        public double InitPen { get; set; } = 0.00;
        public double A2Pen { get; set; } = 0.00;
        public double Penalty { get; set; } = 0.00;
        public double CumPen { get; set; } = 0.00;
    }
}
