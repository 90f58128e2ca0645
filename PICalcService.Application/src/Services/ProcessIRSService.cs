using PICalcService.Application.Helpers;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Exceptions;
using PICalcService.Core.Requests;
using System;
using System.Collections.Generic;
using System.Text;

namespace PICalcService.Application.Services
{
    public class ProcessIRSService : IProcessIRSService
    {
        private readonly IProcessModuleIRSService _processModuleIRS;
        /// <summary>
        /// These builders are instance fields that hold the text the module service returned for
        /// the last module processed.
        /// </summary>
        private readonly StringBuilder _idrsResponse = new();
        private readonly StringBuilder _cfolResponse = new();

        public ProcessIRSService(IProcessModuleIRSService processModuleIRS)
        {
            _processModuleIRS = processModuleIRS;
        }
        public (string idrsResponse, string cfolResponse) Process(ProcessIRSRequest request)
        {
            IEnumerable <Models.ModuleIRS> modules;
            try
            {
                // Any failure while generating modules is rethrown as ProcessModuleException,
                // carrying only the original message.
                modules = ModuleIRSHelper.GenerateModules(request);
            }
            catch (Exception ex)
            {
                throw new ProcessModuleException("Error generating modules: $" + ex.Message);
            }


            var success = false;

            // Modules are processed in sequence; the success flag returned by each call is fed
            // into the next one. The module service returns all the text it has gathered so far,
            // so each call's text replaces the last.
            foreach (var module in modules)
            {
                try
                {
                    (success, var moduleIdrsResponse, var moduleCfolResponse) = _processModuleIRS.Process(module, request.Server, success, request.Seid);
                    _idrsResponse.Clear().Append(moduleIdrsResponse);
                    _cfolResponse.Clear().Append(moduleCfolResponse);
                }
                catch (ProcessModuleException e)
                {
                    // Rethrowing with "throw e" resets the stack trace, and the text already
                    // appended for earlier modules stays in the builders.
                    throw e;
                }
            }
            return (_idrsResponse.ToString(), _cfolResponse.ToString());
        }
    }
}
