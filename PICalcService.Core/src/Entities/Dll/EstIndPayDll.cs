/*
 * A flat, mutable record of int and double properties, each set to zero, the same value the CLR
 * gives them anyway. It has no methods, constructor or checks, so a new instance is all zeros and
 * nothing here links one field to another. How the tax, percentage, subtotal, installment and
 * Result values relate is decided entirely by the code that fills and reads it.
 */
namespace PICalcService.Core.Entities.Dll
{
    public class EstIndPayDll
    {
        public int PenCode { get; set; } = 0;
        public int RecType { get; set; } = 0;
        /// <summary>
        /// RetDueDate, TaxYrEnd, InstDue and InstPDate are plain ints, and this type fixes no date
        /// layout, so the writer and the reader must agree on one.
        /// </summary>
        public int RetDueDate { get; set; } = 0;
        public int TaxYrEnd { get; set; } = 0;
        public double TaxCred1 { get; set; } = 0.00;
        public int SafeHarbor { get; set; } = 0;
        public double TaxCred2 { get; set; } = 0.00;
        public double TaxCred3 { get; set; } = 0.00;
        public double TaxCred4 { get; set; } = 0.00;
        public double OtherTax { get; set; } = 0.00;
        public double WithHold { get; set; } = 0.00;
        public double CurrYrTax { get; set; } = 0.00;
        public double ShPerc { get; set; } = 0.00;
        public double ShSubTotal { get; set; } = 0.00;
        public double PriorYrTax { get; set; } = 0.00;
        public double PYShPerc { get; set; } = 0.00;
        public double PYShSubTotal { get; set; } = 0.00;
        public double TotalPayDue { get; set; } = 0.00;
        public int InstNo { get; set; } = 0;
        public int InstDue { get; set; } = 0;
        public int InstPDate { get; set; } = 0;
        public double InstAmtDue { get; set; } = 0.00;
        public double InstPYAmt { get; set; } = 0.00;
        public double CredElect { get; set; } = 0.00;
        public int PYMntNo { get; set; } = 0;
        public int RecTran { get; set; } = 0;
        public int QtrStart { get; set; } = 0;
        public int QtrEnd { get; set; } = 0;
        public int DaysInYr { get; set; } = 0;
        public int DaysInQtr { get; set; } = 0;
        public double Apr { get; set; } = 0.00;
        public double Result { get; set; } = 0.00;
    }
}
