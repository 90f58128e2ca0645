using System.Data;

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
