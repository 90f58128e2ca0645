/*
 * Contract that asynchronously fetches QUAMERA data from a pair of IDRS and CFOL strings.
 */
using PICalcService.Core.Responses;
using System.Threading.Tasks;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessQUAMERAGetData
    {
        Task<ResponseProcessQUAMERAGetData> QUAMERAGetData(string idrs, string cfol);
    }
}
