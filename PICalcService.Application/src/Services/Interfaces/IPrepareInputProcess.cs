/*
 * Contract that turns an incoming calculation request payload into the input model used for
 * processing.
 */
using PICalcService.Core.Models;
using PICalcService.Core.Requests;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IPrepareInputProcess
    {
        InputProcessModel GetInputProcess(PICalcRequest payload);
    }
}
