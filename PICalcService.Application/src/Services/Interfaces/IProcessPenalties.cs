/*
 * Contract for penalty computations, which return the penalty response together with the
 * estimated-indicator records built alongside it.
 */
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System.Collections.Generic;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessPenalties
    {
        (ResponseINPenalty responsePenalty, IEnumerable<EstIndOtherModel> estIndOthers) RunComputations(ResponseProcessQUAMERAGetData response, InputProcessModel inputProcess);
    }
}
