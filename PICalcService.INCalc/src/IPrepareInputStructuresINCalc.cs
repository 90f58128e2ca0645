using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Models;
using PICalcService.Core.Structs;
using System.Collections.Generic;

namespace PICalcService.INCalc
{
    /// <summary>
    /// Builds the native input tables of an interest run from the transcript and the module, and
    /// lists the penalties whose transactions the transcript holds.
    /// </summary>
    public interface IPrepareInputStructuresINCalc
    {
        (InputINCalc, SRunPen[]) GetStructsINCalc(IEnumerable<Tran> trans, int runSet, int runToDate, int runMethod, Module module, CalcInfoModel calcInfo, IEnumerable<PenaltyResultDll> penaltyResults);
    }
}
