using PICalcService.Core.Structs;
using PICalcService.QUAMERAGetData;

namespace PICalcService.Application.Services.Interfaces
{
    /// <summary>
    /// Provides the two QUAMERA data inputs and the value-code table used to fetch account data.
    /// </summary>
    public interface IPrepareInputStructures
    {
        (InputQUAMERAGetData inputQUAMERAGetDataPenThresholds, InputQUAMERAGetData inputQUAMERAGetDataDeadlines, SValCode[] valCodes) GetStructsGetDataQUAMERA();
    }
}
