/*
 * Declares the estimated-tax report contract: LoadReportTable returns the report rows and the
 * installment table together, and GetHeader builds a report header.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    /// <summary>
    /// Builds the estimated-tax report rows and a separate installment table.
    /// </summary>
    public interface IProcessEstInd
    {
        (IEnumerable<ReportEstIndDataModel> reports, IEnumerable<EstIndRepInstallmentsModel> reportsInstallments) 
            LoadReportTable(IEnumerable<EstIndPayDll> estIndPays, IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, EstIndCalcModel estIndCalc, Module module, IEnumerable<EstIndOtherModel> estIndOthers);

        /// <summary>
        /// Takes one report link number directly, instead of the (code, number) to link-number
        /// dictionary that LoadReportTable uses.
        /// </summary>
        ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, System.DateTime runToDate, CalcInfoModel calcInfo);
    }
}
