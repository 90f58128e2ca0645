/*
 * Runs the interest computation for one request. The preparation service turns the QUAMERA
 * transactions, the first module, the calc info and the penalty results into interest input and
 * penalty structures, and the INCalc wrapper computes the response from both.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.INCalc;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
    public class ProcessInterestComputations : IProcessInterestComputations
    {
        private readonly IPrepareInputStructuresINCalc _prepareInputStructures;
        private readonly IWrapperINCalc _wrapperINCalc;

        public ProcessInterestComputations(IPrepareInputStructuresINCalc prepareInputStructures, IWrapperINCalc wrapperINCalc)
        {
            _prepareInputStructures = prepareInputStructures;
            _wrapperINCalc = wrapperINCalc;
        }

        public ResponseINCalc RunComputations(ResponseProcessQUAMERAGetData response, CalcInfoModel calcInfo, IEnumerable<PenaltyResultDll> penaltyResults)
        {
            // FirstOrDefault passes null when the response holds no module. The run-to date is
            // turned into an int by DateTimeHelper.ParseInt before the call.
            var (inputINCalc, penalties) = _prepareInputStructures
                .GetStructsINCalc(response.Trans, 1, DateTimeHelper.ParseInt(calcInfo.RunToDate), 1, response.Modules.FirstOrDefault(), calcInfo, penaltyResults);
            return _wrapperINCalc.RunComps(inputINCalc, penalties);
        }
    }
}
