using System.Data;
using PICalcService.GenerateReports.Reports;
using iText.Html2pdf;
using iText.Kernel.Pdf;
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Layout.Properties;
using iText.Layout.Element;
using iText.Kernel.Pdf.Canvas;
using System.Data.SqlClient; // For SQL Server

namespace PICalcService.GenerateReports
{
    /// <summary>
    /// This is the interface used to call the routine to generate pdf reports
    /// </summary>
    public interface IGenerateReportsService
    {
        byte[] GenerateReportActivitySummary(DataTable dataTableReports, DataTable dataTableHeader);
        byte[] GenerateReportFraudAccuracy(DataTable dataTableReports, DataTable dataTableHeader);
    }
}
