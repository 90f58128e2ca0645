/*
 * Contract for the FTP penalty report. LoadReportTable combines the two FTP row sets, notices,
 * penalty results and FTP calculations for one module into report rows. GetHeader builds the
 * header for a given report link number, report code and run-to date.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessFTP
    {
        /// <summary>
        /// Each penalty's report link number is found under its (code, number) pair.
        /// </summary>
        IEnumerable<ReportFTPDataModel> LoadReportTable(IEnumerable<FTPa2Dll> ftpa2s, IEnumerable<FTPa3Dll> ftpa3s, IEnumerable<FTPNoticeModel> ftpNotices, IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module);

        ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, System.DateTime runToDate, CalcInfoModel calcInfo);
    }
}
