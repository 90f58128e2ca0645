/*
 * Contract that processes an IRS request and returns its IDRS and CFOL responses.
 */
using PICalcService.Core.Requests;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessIRSService
    {
        (string idrsResponse, string cfolResponse) Process(ProcessIRSRequest request);
    }
}
