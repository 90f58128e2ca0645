using PICalcService.Core.Responses;
using PICalcService.Core.Structs;

namespace PICalcService.INCalc
{
    /// <summary>
    /// Runs an interest calculation from prepared input tables.
    /// </summary>
    public interface IWrapperINCalc
    {
        ResponseINCalc RunComps(InputINCalc input, SRunPen[] penalties);
    }
}
