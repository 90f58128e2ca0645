/*
 * Contract for the activity summary report. LoadReportTable turns transaction summaries,
 * transactions, module info, test rows and result rows for one module number into report rows up
 * to runToDate. GetHeader builds that report's header.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessActivitySummary
    {
        IEnumerable<Report490DataModel> LoadReportTable(IEnumerable<TranSumDll> tranSums, IEnumerable<Tran> trans, IEnumerable<ModInfoDll> modInfos, IEnumerable<TranTestDll> tranTests, IEnumerable<TranResDll> tranRes, int modNo, DateTime runToDate);

        ReportHeaderModel GetHeader(Module module, DateTime runToDate, CalcInfoModel calcInfo);
    }
}
