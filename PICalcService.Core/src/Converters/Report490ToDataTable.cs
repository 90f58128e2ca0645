/*
 * Converts report detail items and a single report header into DataTables. DataToDataTable shapes
 * detail rows for display: three dates become culture-formatted short date strings, missing text
 * becomes an empty string, and missing start and end dates become DBNull. HeaderToDataTable
 * declares its columns through a collection initializer. It always returns a table holding exactly
 * one row, built from the given header. Nothing is cached or shared between calls.
 */
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace PICalcService.Core.Converters
{
    public static class Report490ToDataTable
    {
        /// <summary>
        /// Walks items once, in order. An empty sequence gives a table with columns only, and a
        /// null one throws NullReferenceException at the foreach.
        /// </summary>
        public static DataTable DataToDataTable(IEnumerable<Report490DataModel> items)
        {

            var dt = new DataTable("Report490DataModel");
            // The transaction, suspension and adjustment date columns are typed string because
            // they receive preformatted text, not DateTime values.
            dt.Columns.Add("cTransDate", typeof(string));
            dt.Columns.Add("cSuspDate", typeof(string));
            dt.Columns.Add("cAdjDate", typeof(string));
            dt.Columns.Add("TranDesc", typeof(string));
            dt.Columns.Add("SuspAmount", typeof(double));
            dt.Columns.Add("PrincAmount", typeof(double));
            dt.Columns.Add("BalanceAmount", typeof(double));
            dt.Columns.Add("RefNo", typeof(int));
            dt.Columns.Add("StartDate", typeof(DateTime));
            dt.Columns.Add("EndDate", typeof(DateTime));
            dt.Columns.Add("Amount", typeof(double));
            dt.Columns.Add("Factor", typeof(double));
            dt.Columns.Add("Interest", typeof(double));
            dt.Columns.Add("AbbrComm", typeof(string));
            dt.Columns.Add("Comment", typeof(string));
            dt.Columns.Add("XRefInfo", typeof(string));
            dt.Columns.Add("Section", typeof(int));
            dt.Columns.Add("Sort2", typeof(int));
            dt.Columns.Add("PrintBal", typeof(bool));
            dt.Columns.Add("DeffDate", typeof(DateTime));
            dt.Columns.Add("RptLink", typeof(int));
            foreach (var item in items)
            {
                var row = dt.NewRow();
                // ToShortDateString follows the culture of the running thread, so the day and
                // month order of the text depends on where the service runs. A null date becomes
                // an empty string.
                row["cTransDate"] = item.TransactionDate?.ToShortDateString() ?? string.Empty;
                // When MultipleTransaction is true, the cell reads "Various" whatever
                // SuspensionDate holds. When it is false, the date is formatted, and a null
                // SuspensionDate again gives an empty string.
                row["cSuspDate"] = !item.MultipleTransaction ? (item.SuspensionDate?.ToShortDateString() ?? string.Empty) : "Various";
                row["cAdjDate"] = item.AdjustmentDate?.ToShortDateString() ?? string.Empty;
                // Null text is replaced by an empty string, so these string cells never end up as
                // DBNull.
                row["TranDesc"] = item.TransactionDescription ?? string.Empty;
                row["SuspAmount"] = item.SuspensionAmount;
                row["PrincAmount"] = item.PrincipalAmount;
                row["BalanceAmount"] = item.BalanceAmount;
                row["RefNo"] = item.ReferenceNumber;
                // Start and end dates stay typed as DateTime; a value that boxes to null is stored
                // as DBNull.Value instead.
                row["StartDate"] = (object)item.StartDate ?? DBNull.Value;
                row["EndDate"] = (object)item.EndDate ?? DBNull.Value;
                row["Amount"] = item.InterestComputedOnAmount;
                row["Factor"] = item.InterestFactorAmount;
                row["Interest"] = item.ComputedInterestAmount;
                row["AbbrComm"] = item.AbbreviatedCommentText ?? string.Empty;
                row["Comment"] = item.CommentText ?? string.Empty;
                row["XRefInfo"] = item.XRefInfoText ?? string.Empty;
                row["Section"] = item.SectionCode;
                row["Sort2"] = item.SortCode;
                row["PrintBal"] = item.PrintBalanceInd;
                // The effective date goes into its DateTime column as is, with no null
                // substitution.
                row["DeffDate"] = item.InterestEffectiveDate;
                row["RptLink"] = item.ReportLinkNumber;
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// Builds a table for a single header. A null header throws NullReferenceException at the
        /// first property read. The column names and types match
        /// FraudAccuracyDataModelToDataTable.HeaderToDataTable, but the table name differs.
        /// </summary>
        public static DataTable HeaderToDataTable(ReportHeaderModel header)
        {
            // The Columns collection initializer calls DataColumnCollection.Add(name, type) once
            // per pair, in the order written. That order therefore becomes the column order of the
            // result.
            DataTable dtH = new DataTable("Report490HeaderModel")
            {
                Columns =
                {
                    { "RptLink", typeof(int) },
                    { "RepNo", typeof(int) },
                    { "RptTitle", typeof(string) },
                    { "ModNo", typeof(int) },
                    { "Hdr1", typeof(string) },
                    { "Hdr2", typeof(string) },
                    { "Hdr3", typeof(string) },
                    { "RunTo", typeof(DateTime) },
                    { "ModStat", typeof(string) },
                    { "RunMeth", typeof(string) },
                    { "NetMeth", typeof(string) },
                    { "GattMeth", typeof(string) },
                    { "HotMeth", typeof(string) },
                    { "GattDate", typeof(string) },
                    { "HotDate", typeof(string) },
                    { "Hot2Date", typeof(string) },
                    { "PrintHead", typeof(bool) },
                    { "CorpClient", typeof(bool) },
                    { "ConsolidateError", typeof(bool) },
                    { "TimeStamp", typeof(string) },
                    { "NetOver", typeof(DateTime) },
                    { "NetUnder", typeof(DateTime) },
                    { "NetSups", typeof(DateTime) },
                    { "CommentsOn", typeof(bool) },
                    { "RevisedTotal", typeof(double) },
                    { "TransTotal", typeof(double) },
                    { "RevisedUnder", typeof(double) },
                    { "TransUnder", typeof(double) },
                    { "DefInterest", typeof(double) },
                    { "RevisedOver", typeof(double) },
                    { "TransOver", typeof(double) },
                    { "OverInterest", typeof(double) },
                    { "Principle", typeof(double) },
                    { "Refund", typeof(double) },
                    { "IntAmt1", typeof(double) },
                    { "IntAmt2", typeof(double) },
                    { "RevisedInterest", typeof(double) },
                    { "AbateInterest", typeof(double) },
                    { "NettingOn", typeof(bool) },
                    { "Sec1_Hdr", typeof(string) },
                    { "Sec2_Hdr", typeof(string) },
                    { "Foot1", typeof(string) },
                    { "Foot2", typeof(string) },
                    { "Foot3", typeof(string) },
                    { "ProdVer", typeof(string) }
                }
            };
            // The row is filled by column name, so every key below must match a name declared
            // above, or the indexer throws ArgumentException.
            var row = dtH.NewRow();
            row["RptLink"] = header.ReportLinkNum;
            row["RepNo"] = header.ReportNum;
            row["RptTitle"] = header.ReportTitleTxt;
            row["ModNo"] = header.ModuleNum;
            row["Hdr1"] = header.Header1Text;
            row["Hdr2"] = header.Header2Text;
            row["Hdr3"] = header.Header3Text;
            row["RunTo"] = header.RunToDate;
            row["ModStat"] = header.ModuleNettingStatusText;
            row["RunMeth"] = header.RunMethodText;
            row["NetMeth"] = header.NettingMethodText;
            row["GattMeth"] = header.GattMethodText;
            row["HotMeth"] = header.LCUMethodText;
            row["GattDate"] = header.GattDate;
            row["HotDate"] = header.LCUDate;
            row["Hot2Date"] = header.LCU2Date;
            row["PrintHead"] = header.PrintHeaderInd;
            row["CorpClient"] = header.CorporateClientInd;
            row["ConsolidateError"] = header.ConsolidateErrorInd;
            // TimeStamp records the local time of conversion as current-culture text; nothing from
            // the header feeds it.
            row["TimeStamp"] = DateTime.Now.ToString();
            // The explicit object casts only box the dates and add no null handling, so these
            // cells receive the header's values unchanged.
            row["NetOver"] = (object)header.NettingOverpayDate;
            row["NetUnder"] = (object)header.NettingUnderpayDate;
            row["NetSups"] = (object)header.NettingSuspensionDate;
            row["CommentsOn"] = header.CommentsInd;
            row["RevisedTotal"] = header.RevisedTotalAmount;
            row["TransTotal"] = header.TranscriptTotalAmount;
            row["RevisedUnder"] = header.RevisedUnderpayAmount;
            row["TransUnder"] = header.TranscriptUnderpayAmount;
            row["DefInterest"] = header.DeferredInterestAmount;
            row["RevisedOver"] = header.RevisedOverpayAmount;
            row["TransOver"] = header.TranscriptOverpayAmount;
            row["OverInterest"] = header.OverpayInterestAmount;
            row["Principle"] = header.PrincipleInterestAmount;
            row["Refund"] = header.RefundAmount;
            row["IntAmt1"] = header.Interest1Amount;
            row["IntAmt2"] = header.Interest2Amount;
            row["RevisedInterest"] = header.RevisedInterestAmount;
            row["AbateInterest"] = header.AbateInterestAmount;
            row["NettingOn"] = header.NettingInd;
            row["Sec1_Hdr"] = header.Section1HeaderText;
            row["Sec2_Hdr"] = header.Section2HeaderText;
            row["Foot1"] = header.Footer1Text;
            row["Foot2"] = header.Footer2Text;
            row["Foot3"] = header.Footer3Text;
            row["ProdVer"] = header.ProductVersionText;
            dtH.Rows.Add(row);


            // The returned table holds exactly the one row added above.
            return dtH;
        }
    }
}
