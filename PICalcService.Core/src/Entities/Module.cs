/*
 * Holds a module's identifying data: IdNo, tax type, year and month, and status. It adds GATT and
 * HOT switches, each with a date and amount, due and filed markers, and net over and under dates.
 * Jurisdiction, interest table number and description fields complete it.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class Module
    {
        public int ModNo { get; set; }

        public string IdNo { get; set; }

        public int TaxType { get; set; }

        public int TaxYear { get; set; }

        public int TaxMonth { get; set; }

        public int ModStatus { get; set; }

        public bool GattOn { get; set; }

        /// <summary>
        /// GattDate is a non-nullable DateTime, so an unset date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime GattDate { get; set; }

        public double GattAmount { get; set; }

        public bool HotOn { get; set; }

        public DateTime HotDate { get; set; }

        public double HotAmount { get; set; }

        public int ReturnDue { get; set; }

        public int Retfiled { get; set; }

        public DateTime NetOverDate { get; set; }

        public DateTime NetUnderDate { get; set; }

        public bool ViewSel { get; set; }

        public int JurCd { get; set; }

        public int IntNo { get; set; }

        public DateTime OtherDate { get; set; }

        public int DataSrc { get; set; }

        public string ModDesc { get; set; }

        public int TCList { get; set; }


    }
}
