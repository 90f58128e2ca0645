/*
 * Fetches data for an identifier pair through a wrapper, with the wrapper call run one at a time
 * across callers that share the injected Lock. It then maps each returned Dll collection to its
 * entity type.
 */
using System.Text;
using System.Threading.Tasks;
using PICalcService.Application.Mappings;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Responses;
using PICalcService.QUAMERAGetData;

namespace PICalcService.Application.Services;

public class ProcessQUAMERAGetData(
    IPrepareInputStructures prepareInputStructures,
    IWrapperQUAMERAGetData wrapperQUAMERAGetData,
    Lock lockSemaphore
) : IProcessQUAMERAGetData
{
    private readonly IPrepareInputStructures _prepareInputStructures = prepareInputStructures;
    private readonly IWrapperQUAMERAGetData _wrapperQUAMERAGetData = wrapperQUAMERAGetData;
    private readonly Lock _lockSemaphore = lockSemaphore;

    public async Task<ResponseProcessQUAMERAGetData> QUAMERAGetData(string idrs, string cfol)
    {
        // ASCII encoding gives one byte per character and replaces characters outside ASCII with
        // '?'.
        var bidrs = Encoding.ASCII.GetBytes(idrs);
        var bcfol = Encoding.ASCII.GetBytes(cfol);

        (InputQUAMERAGetData currentInput, InputQUAMERAGetData newInput, var valCodes) =
            _prepareInputStructures.GetStructsGetDataQUAMERA();
        ResponseQUAMERAGetData result;
        // The input structures are prepared before waiting, so only the wrapper call itself is
        // held under the semaphore. WaitAsync has no timeout, so it waits as long as it takes.
        await _lockSemaphore.Semaphore.WaitAsync();
        try
        {
            result = _wrapperQUAMERAGetData.QUAMERAGetData(
                bidrs,
                bcfol,
                currentInput,
                newInput,
                valCodes
            );
        }
        finally
        {
            // Releasing in finally means an exception from the wrapper does not leave the
            // semaphore held for later callers.
            _lockSemaphore.Semaphore.Release();
        }
        // Mapping happens after the release, outside the semaphore.
        return new ResponseProcessQUAMERAGetData
        {
            Abstracts = EntityDllMapper.ConvertFromDll<AbstractDll, Abstract>(result.Abstracts),
            Liabilities = EntityDllMapper.ConvertFromDll<LiabilityDll, Liability>(
                result.Liabilities
            ),
            MFStats = EntityDllMapper.ConvertFromDll<MFStatDll, MFStat>(result.MFStats),
            Modules = EntityDllMapper.ConvertFromDll<ModuleDll, Module>(result.Modules),
            ModVals = EntityDllMapper.ConvertFromDll<ModValDll, ModVal>(result.ModVals),
            Notices = EntityDllMapper.ConvertFromDll<NoticeDll, Notice>(result.Notices),
            RetAbstracts = EntityDllMapper.ConvertFromDll<RetAbstractDll, RetAbstract>(
                result.RetAbstracts
            ),
            StateReds = EntityDllMapper.ConvertFromDll<StateRedDll, StateRed>(result.StateReds),
            Statuses = EntityDllMapper.ConvertFromDll<StatusDll, Status>(result.Statuses),
            TinVals = EntityDllMapper.ConvertFromDll<TinValDll, TinVal>(result.TinVals),
            Trans = EntityDllMapper.ConvertFromDll<TranDll, Tran>(result.Trans),
            TranVals = EntityDllMapper.ConvertFromDll<TranValDll, TranVal>(result.TranVals)
        };
    }
}
