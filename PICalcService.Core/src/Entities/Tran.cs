/*
 * Holds one transaction of a module: code, DateTime date and amount, exclusion and suspension
 * data, and a cancelling transaction number. It also carries cross-reference fields pointing at
 * another record, comments and a data source.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class Tran
    {
        public int TxnNo { get; set; }

        public int ModNo { get; set; }

        /// <summary>
        /// Added and QUAMERAAdded mark transactions added beside the stored ones.
        /// </summary>
        public bool Added { get; set; }

        public int Code { get; set; }

        public DateTime Date { get; set; }

        public double Amount { get; set; }

        public bool Excluded { get; set; }

        /// <summary>
        /// AdjDate, SuspDate and StateExpDate are non-nullable, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime AdjDate { get; set; }

        public DateTime SuspDate { get; set; }

        /// <summary>
        /// CancelTxnNo is a plain int, so it reads 0 until something sets it.
        /// </summary>
        public int CancelTxnNo { get; set; }

        public int RefNo { get; set; }

        public int TranType { get; set; }

        public int XRecMod { get; set; }

        public int XRecTxnNo { get; set; }

        public string Comment { get; set; }

        public string AbbrComment { get; set; }

        public int ExcludeCode { get; set; }

        public int ReduceGATT { get; set; }

        public int SuspCode { get; set; }

        public string XRefTaxId { get; set; }

        public int XRefYear { get; set; }

        public int XRefMo { get; set; }

        public int XRefTaxType { get; set; }

        public DateTime StateExpDate { get; set; }

        public bool QUAMERAAdded { get; set; }

        public int DataSrc { get; set; }

        public string XRefModDesc { get; set; }
    }
}
