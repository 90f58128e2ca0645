/*
 * Produces the activity summary and fraud accuracy reports as PDF bytes, through one routine that
 * differs only by its column list. The first row of the header table supplies the title lines, the
 * run-to date and the header and footer texts. Each row of the report table becomes one HTML table
 * row, with its cells formatted by the column's data type. The HTML is converted to layout
 * elements and handed, with a landscape letter document, to SharedReportHelper.changeAltDesc.
 * After that, the footer's page total is written and the document is closed.
 */
using iText.Html2pdf;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using PICalcService.GenerateReports.Reports;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace PICalcService.GenerateReports
{
    /// <summary>
    /// Builds each report as HTML from its rows, converts it and lays it out as a PDF with the
    /// report's header lines on the first page, and the footer and "PAGE n OF m" on every page.
    /// </summary>
    public class GenerateReportsService : IGenerateReportsService
    {
        /// <summary>
        /// Each entry pairs a report table column with its header title, and the array order is the
        /// column order in the PDF. Every name must exist in the report table, because the DataRow
        /// indexer throws for an unknown column.
        /// </summary>
        private static readonly (string Column, string Title)[] ActivitySummaryColumns =
        {
            ("cTransDate", "Date"), ("TranDesc", "Description"), ("cSuspDate", "Susp Date"), ("cAdjDate", "Adj Date"),
            ("RefNo", "Ref No"), ("SuspAmount", "Suspended"), ("PrincAmount", "Principal"), ("BalanceAmount", "Balance"),
            ("StartDate", "Start"), ("EndDate", "End"), ("Amount", "Computed On"), ("Factor", "Factor"), ("Interest", "Interest")
        };

        /// <summary>
        /// The second entry has an empty title, so its header cell is blank.
        /// </summary>
        private static readonly (string Column, string Title)[] FraudAccuracyColumns =
        {
            ("ctitle1", "Penalty"), ("ctitle2", ""), ("due_date", "Due Date"), ("thru_date", "Thru Date"), ("rate", "Rate"),
            ("adj_tot", "Adjustment"), ("tot_tax", "Total Tax"), ("penres", "Penalty Amount"), ("trandate", "Date"),
            ("cdesc", "Description"), ("amount", "Amount")
        };

        public byte[] GenerateReportActivitySummary(DataTable dataTableReports, DataTable dataTableHeader)
        {
            return Generate(dataTableReports, dataTableHeader, ActivitySummaryColumns);
        }

        public byte[] GenerateReportFraudAccuracy(DataTable dataTableReports, DataTable dataTableHeader)
        {
            return Generate(dataTableReports, dataTableHeader, FraudAccuracyColumns);
        }

        private static byte[] Generate(DataTable rows, DataTable header, (string Column, string Title)[] columns)
        {
            // Only the first header row is read, and an empty header table throws here.
            var head = header.Rows[0];
            // DBNull header values become empty strings before they reach the HTML or the footer.
            string Head(string column) => head[column] == DBNull.Value ? "" : head[column].ToString();

            var html = new StringBuilder();
            html.Append($"<p>{Encode(Head("RptTitle"))}</p><p>{Encode(Head("Hdr3"))}</p>");
            html.Append($"<p>Run To Date: {SharedReportHelper.formatDate(head["RunTo"], "MM/dd/yyyy")}</p><table><tr>");
            foreach (var column in columns) html.Append($"<th>{Encode(column.Title)}</th>");
            html.Append("</tr>");
            foreach (DataRow row in rows.Rows)
            {
                html.Append("<tr>");
                foreach (var column in columns) html.Append($"<td><p>{Cell(row, column.Column)}</p></td>");
                html.Append("</tr>");
            }
            html.Append("</table>");

            using (var stream = new MemoryStream())
            {
                var pdf = new PdfDocument(new PdfWriter(stream));
                // The footer handler is kept in a variable because its page total can only be
                // written once all content has been laid out, below.
                var footer = new SharedReportHelper.Footer(Head("Foot3"), Head("ProdVer"), Head("Hdr1"), Head("Hdr2"), 30, 44, 10f);
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, new SharedReportHelper.HeaderFirst(Head("Hdr1"), Head("Hdr2"), 30, 44, 10f));
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, footer);
                // Rotating LETTER (612 by 792 points) swaps the sides, giving a landscape page 792
                // wide and 612 high.
                var document = new Document(pdf, PageSize.LETTER.Rotate());
                SharedReportHelper.changeAltDesc(HtmlConverter.ConvertToElements(html.ToString()), "", document);
                // This must come after the elements are added, when the page count is known, and
                // before Close ends the document.
                footer.WriteTotal(pdf);
                document.Close();
                // MemoryStream.ToArray still returns the bytes after the stream has been closed,
                // so reading it after document.Close is fine.
                return stream.ToArray();
            }
        }

        /// <summary>Numbers through formatNumber (factors with all their digits), dates through formatDate.</summary>
        private static string Cell(DataRow row, string column)
        {
            var value = row[column];
            if (value == DBNull.Value) return "";
            // The type comes from the column definition, not from the value, so all cells in a
            // column are formatted alike.
            var type = row.Table.Columns[column].DataType;
            if (type == typeof(DateTime)) return SharedReportHelper.formatDate(value, "MM/dd/yyyy");
            // Only double columns count as numbers here; decimal or integer columns fall through
            // to plain encoded text. Besides Factor, the rate column also gets the -1 argument,
            // while every other double gets 2.
            if (type == typeof(double)) return SharedReportHelper.formatNumber(value, column == "Factor" || column == "rate" ? -1 : 2);
            return Encode(value.ToString());
        }

        private static string Encode(string text) => WebUtility.HtmlEncode(text);
    }
}
