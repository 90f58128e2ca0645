/*
 * Runs the penalty computation. The preparation service builds the penalty input and the
 * estimated-indicator side data from the process input and the QUAMERA response. The penalty
 * wrapper computes from that input, and the side data is returned untouched beside the result.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using PICalcService.INPenalty;
using System.Collections.Generic;

namespace PICalcService.Application.Services
{
    public class ProcessPenalties : IProcessPenalties
    {
        private readonly IPrepareInputStructuresINPenalty _prepareInputStructures;
        private readonly IWrapperINPenalty _wrapperINPenalty;

        public ProcessPenalties(IPrepareInputStructuresINPenalty prepareInputStructures, IWrapperINPenalty wrapperINPenalty)
        {
            _prepareInputStructures = prepareInputStructures;
            _wrapperINPenalty = wrapperINPenalty;
        }
        public (ResponseINPenalty responsePenalty, IEnumerable<EstIndOtherModel> estIndOthers) RunComputations(ResponseProcessQUAMERAGetData response, InputProcessModel inputProcess)
        {
            // estIndOthers is never sent to the wrapper; it goes back to the caller and has the
            // same type as the last parameter of ProcessReports.RunReports.
            var (inputPenalty, estIndOthers) = _prepareInputStructures.GetStructsINPenalty(inputProcess, response);
            var responsePenalty = _wrapperINPenalty.RunPenalty(inputPenalty);
            return (responsePenalty, estIndOthers);
        }

    }
}
