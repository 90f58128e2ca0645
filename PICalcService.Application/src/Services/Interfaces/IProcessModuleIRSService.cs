/*
 * Contract that processes one IRS module against a server, taking and returning the entity-call
 * success flag.
 */
using PICalcService.Application.Models;
using PICalcService.Core.Entities;

namespace PICalcService.Application.Services.Interfaces
{
    public interface IProcessModuleIRSService
    {
        (bool isEntityCalledSuccessfully, string idrsData, string cfolData) Process(ModuleIRS module, Server server, bool isEntityCalledSuccessfully, string seid);
    }
}
