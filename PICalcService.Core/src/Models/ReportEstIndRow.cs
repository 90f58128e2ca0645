/*
 * Flat form-style record for an estimated individual report: taxpayer name and TIN, six string
 * check fields, and one double per form line, named by line number with a letter suffix for each
 * column.
 */
namespace PICalcService.Core.Models
{
    public class ReportEstIndRow
    {
        public string TPName { get; set; }
        public string Tin { get; set; }
        /// <summary>
        /// Checks are strings, not bools, so the marker text shown for a checked box is up to
        /// whoever fills them.
        /// </summary>
        public string Check1 { get; set; }
        public string Check2 { get; set; }
        public string Check3 { get; set; }
        public string Check4 { get; set; }
        public string Check5 { get; set; }
        public string Check6 { get; set; }
        /// <summary>
        /// Doubles default to 0 when unset, so an empty line and a computed zero look the same.
        /// </summary>
        public double Line1 { get; set; }
        public double Line2 { get; set; }
        public double Line3A { get; set; }
        public double Line3B { get; set; }
        public double Line3C { get; set; }
        public double Line3D { get; set; }
        public double Line3Total { get; set; }
        public double Line4 { get; set; }
        public double Line5 { get; set; }
        public double Line6 { get; set; }
        public double Line7 { get; set; }
        public double Line8 { get; set; }
        public double Line9 { get; set; }
        public double Line18A { get; set; }
        public double Line19A { get; set; }
        public double Line19AETP { get; set; }
        public double Line19ACET { get; set; }
        public double Line19AW { get; set; }
        public double Line18B { get; set; }
        public double Line19B { get; set; }
        public double Line19BETP { get; set; }
        public double Line19BW { get; set; }
        public double Line18C { get; set; }
        public double Line19C { get; set; }
        public double Line19CETP { get; set; }
        public double Line19CW { get; set; }
        public double Line18D { get; set; }
        public double Line19D { get; set; }
        public double Line19DETP { get; set; }
        public double Line19DW { get; set; }
        public double Line18E { get; set; }
        public double Line19E { get; set; }
        public double Line23A { get; set; }
        public double Line25A { get; set; }
        public double Line26A { get; set; }
        public double Line20B { get; set; }
        public double Line21B { get; set; }
        public double Line22B { get; set; }
        public double Line23B { get; set; }
        public double Line24B { get; set; }
        public double Line25B { get; set; }
        public double Line26B { get; set; }
        public double Line20C { get; set; }
        public double Line21C { get; set; }
        public double Line22C { get; set; }
        public double Line23C { get; set; }
        public double Line24C { get; set; }
        public double Line25C { get; set; }
        public double Line26C { get; set; }
        public double Line20D { get; set; }
        public double Line21D { get; set; }
        public double Line22D { get; set; }
        public double Line23D { get; set; }
        public double Line25D { get; set; }
    }
}
