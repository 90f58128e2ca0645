/*
 * Contract for running interest computations from retrieved QUAMERA data, calculation settings and
 * already computed penalty results.
 */
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessInterestComputations
    {
        ResponseINCalc RunComputations(ResponseProcessQUAMERAGetData response, CalcInfoModel calcInfo, IEnumerable<PenaltyResultDll> penaltyResults);
    }
}
