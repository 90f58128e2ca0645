/*
 * Contract for the service that runs a whole calculation asynchronously from a prepared input
 * model.
 */
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System.Threading.Tasks;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IPICalcService
    {
        Task<Response> Process(InputProcessModel inputProcess);
    }
}
