/*
 * Contract for the fraud/accuracy penalty report. LoadReportTable combines fraud/accuracy rows,
 * penalty results and accuracy calculations for one module into report rows. GetHeader builds the
 * header for a given report link number, report code and run-to date.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessFraudAccuracy
    {
        /// <summary>
        /// The dictionary gives each penalty's report link number under its (code, number) pair.
        /// </summary>
        IEnumerable<ReportFraudAccuracyDataModel> LoadReportTable(IEnumerable<FraudAccuracyDll> fraudAccuracies, 
            IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, 
            IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<AccCalcModel> accCalcs,
            Module module);

        ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, System.DateTime runToDate, CalcInfoModel calcInfo);
    }
}
