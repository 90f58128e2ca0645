/*
 * Flattens report models into ADO.NET DataTables. DataToDataTable turns a sequence of detail items
 * into a table with one row per item, and HeaderToDataTable does the same for report headers. Each
 * method first declares every column with a fixed short name and type. It then walks its input
 * once, filling a fresh row by column name and appending it, so row order follows input order. The
 * two methods share no state, and each call builds an independent table.
 */
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace PICalcService.Core.Converters
{
    public static class FraudAccuracyDataModelToDataTable
    {
        /// <summary>
        /// Enumerates items once. An empty sequence yields a table with the full column set but no
        /// rows, and a null sequence makes the foreach throw NullReferenceException.
        /// </summary>
        public static DataTable DataToDataTable(IEnumerable<ReportFraudAccuracyDataModel> items)
        {
            // The column names below are string keys reused by the row assignments. Indexing a row
            // with a name not declared here throws ArgumentException, so a rename must touch both
            // places.
            var dt = new DataTable("ReportFraudAccuracyDataModel");
            dt.Columns.Add("RptLink", typeof(int));
            dt.Columns.Add("pencode", typeof(int));
            dt.Columns.Add("pnum", typeof(int));
            dt.Columns.Add("section", typeof(int));
            dt.Columns.Add("ctitle1", typeof(string));
            dt.Columns.Add("ctitle2", typeof(string));
            // Date columns are typed DateTime, so each of these cells must end up holding either a
            // DateTime or DBNull.Value.
            dt.Columns.Add("due_date", typeof(DateTime));
            dt.Columns.Add("ext_date", typeof(DateTime));
            dt.Columns.Add("not_date", typeof(DateTime));
            dt.Columns.Add("thru_date", typeof(DateTime));
            dt.Columns.Add("taxassdate", typeof(DateTime));
            dt.Columns.Add("rate", typeof(double));
            dt.Columns.Add("adj_tot", typeof(double));
            dt.Columns.Add("tot_tax", typeof(double));
            dt.Columns.Add("rate_comp", typeof(double));
            dt.Columns.Add("int_pre", typeof(double));
            dt.Columns.Add("int_post", typeof(double));
            dt.Columns.Add("int_rate", typeof(double));
            dt.Columns.Add("int_comp", typeof(double));
            dt.Columns.Add("penres", typeof(double));
            dt.Columns.Add("icode", typeof(int));
            dt.Columns.Add("trandate", typeof(DateTime));
            dt.Columns.Add("amount", typeof(double));
            dt.Columns.Add("cdesc", typeof(string));
            dt.Columns.Add("suspdate", typeof(DateTime));
            dt.Columns.Add("adjdate", typeof(DateTime));
            dt.Columns.Add("timestamp", typeof(string));
            dt.Columns.Add("crelease", typeof(string));
            // NewRow only gives a detached row shaped by the declared columns; it joins the table
            // when Rows.Add runs at the end of the loop body.
            foreach (var item in items)
            {
                var row = dt.NewRow();
                row["RptLink"] = item.ReportLinkNumber;
                row["pencode"] = item.PenaltyCode;
                row["pnum"] = item.PenaltyNumber;
                row["section"] = item.SectionCode;
                row["ctitle1"] = item.Header1Text;
                row["ctitle2"] = item.Header2Text;
                // Each date is boxed first so that a null one can fall through to DBNull.Value,
                // the ADO.NET marker for an empty cell. A non-null date is stored as is.
                row["due_date"] = (object)item.ReturnDueDate ?? DBNull.Value;
                row["ext_date"] = (object)item.WithExtReturnDueDate ?? DBNull.Value;
                row["not_date"] = (object)item.NoticeDate ?? DBNull.Value;
                row["thru_date"] = (object)item.ComputeThroughDate ?? DBNull.Value;
                row["taxassdate"] = (object)item.TaxAssessmentDate ?? DBNull.Value;
                // Non-date values are assigned directly. DataRow converts each to its column's
                // declared type and throws ArgumentException when the value cannot be stored in
                // that type.
                row["rate"] = item.PenaltyRate;
                row["adj_tot"] = item.AdjustmentTotalAmount;
                row["tot_tax"] = item.TotalTaxAmount;
                row["rate_comp"] = item.ComputedPenaltyAmount;
                row["int_pre"] = item.PreInterestAmount;
                row["int_post"] = item.PostInterestAmount;
                row["int_rate"] = item.InterestRate;
                row["int_comp"] = item.CompInterestAmount;
                row["penres"] = item.PenaltyResultAmount;
                row["icode"] = item.TransactionCode;
                row["trandate"] = (object)item.TransactionDate ?? DBNull.Value;
                row["amount"] = item.AssessmentAmount;
                row["cdesc"] = item.TransactionDescription;
                row["suspdate"] = (object)item.SuspensionStartDate ?? DBNull.Value;
                row["adjdate"] = (object)item.AdjustedDate ?? DBNull.Value;
                row["timestamp"] = item.TimestampText;
                row["crelease"] = item.SoftwareReleaseNum;

                dt.Rows.Add(row);
            }


            // The caller receives a new table holding every item as a row, in the order the
            // sequence produced them.
            return dt;
        }

        /// <summary>
        /// Builds the header table under a name distinct from the detail table. Its column names
        /// and types match Report490ToDataTable.HeaderToDataTable, so keeping both in step keeps
        /// the two header tables alike by column.
        /// </summary>
        public static DataTable HeaderToDataTable(IEnumerable<ReportHeaderModel> headers)
        {
            // Header columns mix DateTime, string, bool and double types. GattDate, HotDate and
            // Hot2Date are string columns, so whatever text the item holds is stored unchanged.
            var dt = new DataTable("FraudAccuracyHeaderModel");
            dt.Columns.Add("RptLink", typeof(int));
            dt.Columns.Add("RepNo", typeof(int));
            dt.Columns.Add("RptTitle", typeof(string));
            dt.Columns.Add("ModNo", typeof(int));
            dt.Columns.Add("Hdr1", typeof(string));
            dt.Columns.Add("Hdr2", typeof(string));
            dt.Columns.Add("Hdr3", typeof(string));
            dt.Columns.Add("RunTo", typeof(DateTime));
            dt.Columns.Add("ModStat", typeof(string));
            dt.Columns.Add("RunMeth", typeof(string));
            dt.Columns.Add("NetMeth", typeof(string));
            dt.Columns.Add("GattMeth", typeof(string));
            dt.Columns.Add("HotMeth", typeof(string));
            dt.Columns.Add("GattDate", typeof(string));
            dt.Columns.Add("HotDate", typeof(string));
            dt.Columns.Add("Hot2Date", typeof(string));
            dt.Columns.Add("PrintHead", typeof(bool));
            dt.Columns.Add("CorpClient", typeof(bool));
            dt.Columns.Add("ConsolidateError", typeof(bool));
            dt.Columns.Add("TimeStamp", typeof(string));
            dt.Columns.Add("NetOver", typeof(DateTime));
            dt.Columns.Add("NetUnder", typeof(DateTime));
            dt.Columns.Add("NetSups", typeof(DateTime));
            dt.Columns.Add("CommentsOn", typeof(bool));
            dt.Columns.Add("RevisedTotal", typeof(double));
            dt.Columns.Add("TransTotal", typeof(double));
            dt.Columns.Add("RevisedUnder", typeof(double));
            dt.Columns.Add("TransUnder", typeof(double));
            dt.Columns.Add("DefInterest", typeof(double));
            dt.Columns.Add("RevisedOver", typeof(double));
            dt.Columns.Add("TransOver", typeof(double));
            dt.Columns.Add("OverInterest", typeof(double));
            dt.Columns.Add("Principle", typeof(double));
            dt.Columns.Add("Refund", typeof(double));
            dt.Columns.Add("IntAmt1", typeof(double));
            dt.Columns.Add("IntAmt2", typeof(double));
            dt.Columns.Add("RevisedInterest", typeof(double));
            dt.Columns.Add("AbateInterest", typeof(double));
            dt.Columns.Add("NettingOn", typeof(bool));
            dt.Columns.Add("Sec1_Hdr", typeof(string));
            dt.Columns.Add("Sec2_Hdr", typeof(string));
            dt.Columns.Add("Foot1", typeof(string));
            dt.Columns.Add("Foot2", typeof(string));
            dt.Columns.Add("Foot3", typeof(string));
            dt.Columns.Add("ProdVer", typeof(string));
            // One row is produced per header, in input order. An empty sequence gives a table with
            // columns only, and a null sequence throws NullReferenceException here.
            foreach (var item in headers)
            {
                var row = dt.NewRow();
                row["RptLink"] = item.ReportLinkNum;
                row["RepNo"] = item.ReportNum;
                row["RptTitle"] = item.ReportTitleTxt;
                row["ModNo"] = item.ModuleNum;
                row["Hdr1"] = item.Header1Text;
                row["Hdr2"] = item.Header2Text;
                row["Hdr3"] = item.Header3Text;
                row["RunTo"] = item.RunToDate;
                row["ModStat"] = item.ModuleNettingStatusText;
                row["RunMeth"] = item.RunMethodText;
                row["NetMeth"] = item.NettingMethodText;
                row["GattMeth"] = item.GattMethodText;
                row["HotMeth"] = item.LCUMethodText;
                row["GattDate"] = item.GattDate;
                row["HotDate"] = item.LCUDate;
                row["Hot2Date"] = item.LCU2Date;
                row["PrintHead"] = item.PrintHeaderInd;
                row["CorpClient"] = item.CorporateClientInd;
                row["ConsolidateError"] = item.ConsolidateErrorInd;
                // TimeStamp ignores the item. It records the local clock at the moment each row is
                // filled, as current-culture text, so rows built in one call can carry different
                // times.
                row["TimeStamp"] = DateTime.Now.ToString();
                // These header dates are copied straight into their DateTime columns, with none of
                // the DBNull substitution used for the detail dates.
                row["NetOver"] = item.NettingOverpayDate;
                row["NetUnder"] = item.NettingUnderpayDate;
                row["NetSups"] = item.NettingSuspensionDate;
                row["CommentsOn"] = item.CommentsInd;
                row["RevisedTotal"] = item.RevisedTotalAmount;
                row["TransTotal"] = item.TranscriptTotalAmount;
                row["RevisedUnder"] = item.RevisedUnderpayAmount;
                row["TransUnder"] = item.TranscriptUnderpayAmount;
                row["DefInterest"] = item.DeferredInterestAmount;
                row["RevisedOver"] = item.RevisedOverpayAmount;
                row["TransOver"] = item.TranscriptOverpayAmount;
                row["OverInterest"] = item.OverpayInterestAmount;
                row["Principle"] = item.PrincipleInterestAmount;
                row["Refund"] = item.RefundAmount;
                row["IntAmt1"] = item.Interest1Amount;
                row["IntAmt2"] = item.Interest2Amount;
                row["RevisedInterest"] = item.RevisedInterestAmount;
                row["AbateInterest"] = item.AbateInterestAmount;
                row["NettingOn"] = item.NettingInd;
                row["Sec1_Hdr"] = item.Section1HeaderText;
                row["Sec2_Hdr"] = item.Section2HeaderText;
                row["Foot1"] = item.Footer1Text;
                row["Foot2"] = item.Footer2Text;
                row["Foot3"] = item.Footer3Text;
                row["ProdVer"] = item.ProductVersionText;
                dt.Rows.Add(row);
            }
            // Each call returns a fresh table that the caller owns.
            return dt;
        }
    }
}
