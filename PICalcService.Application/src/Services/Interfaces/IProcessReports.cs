using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    /// <summary>
    /// Assembles all report tables and headers from the penalty and interest results.
    /// </summary>
    public interface IProcessReports
    {
        /// <summary>
        /// Expects penalty and interest computation to have run first, since their responses are
        /// required inputs.
        /// </summary>
        ReportsDataModel RunReports(ResponseINCalc responseINCalc, ResponseProcessQUAMERAGetData responseQUAMERAGetData, IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, ResponseINPenalty responseINPenalty, InputProcessModel inputProcess, DateTime runToDate, IEnumerable<EstIndOtherModel> estIndOthers);
        /// <summary>
        /// Headers use the same mapping from a penalty's (code, number) pair to its link number as
        /// the report rows.
        /// </summary>
        IEnumerable<ReportHeaderModel> GetHeaders(ResponseProcessQUAMERAGetData responseQUAMERAGetData, ResponseINPenalty responseINPenalty, IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode, InputProcessModel inputProcess, DateTime runToDate);
    }
}
