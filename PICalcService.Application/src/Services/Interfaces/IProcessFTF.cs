using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    /// <summary>
    /// Builds the FTF report rows for one module from penalty results and calculation data.
    /// </summary>
    public interface IProcessFTF
    {
        /// <summary>
        /// Each penalty's report link number is found under its (code, number) pair.
        /// </summary>
        IEnumerable<ReportFTFDataModel> LoadReportTable(IEnumerable<FTFa1Dll> ftfa1s, IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module);

        ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, System.DateTime runToDate, CalcInfoModel calcInfo);
    }
}
