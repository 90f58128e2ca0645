using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    /// <summary>
    /// Builds the FTP report rows, merging both record sets with the notices and calculations.
    /// </summary>
    public interface IProcessFTP
    {
        /// <summary>
        /// Penalty results are matched to report lines through the penalty code stored under each
        /// pair of link number and report code.
        /// </summary>
        IEnumerable<ReportFTPDataModel> LoadReportTable(IEnumerable<FTPa2Dll> ftpa2s, IEnumerable<FTPa3Dll> ftpa3s, IEnumerable<FTPNoticeModel> ftpNotices, IDictionary<(int reportLinkNumber, int reportCode), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module);

        ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, System.DateTime runToDate, CalcInfoModel calcInfo);
    }
}
