/*
 * Response kinds are numbered from 1, so the default value 0 names no member.
 */
namespace PICalcService.Core.Enums
{
    public enum TypeOfResponse
    {
        Summary = 1,
        ReportTables = 2,
        PDFReports = 3
    }
}
