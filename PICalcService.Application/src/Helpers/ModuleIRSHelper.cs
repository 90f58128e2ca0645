/*
 * Expands one IRS request into a list of per-period modules. GenerateModuleDates steps from
 * DateFrom to DateTo and always ends the list with DateTo. GenerateModules then builds one
 * ModuleIRS per date, copying the request's identifying fields and adding the two string pairs
 * that GenerateIRSStringHelper produces for that date.
 */
using PICalcService.Application.Models;
using PICalcService.Core.Requests;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Helpers
{
    public static class ModuleIRSHelper
    {
        public static List<ModuleIRS> GenerateModules(ProcessIRSRequest request)
        {
            return GenerateModuleDates(request).Select(md =>
            {
                var (strIDRS, strIDRSEntity) = GenerateIRSStringHelper.CreateDMSDL(request, md);
                var (strCFOL, strCFOLEntity) = GenerateIRSStringHelper.CreateSCAPD(request, md);

                return new ModuleIRS
                {
                    TaxId = request.TaxId,
                    Tin = request.Tin,
                    TaxType = request.TaxType,
                    ImfBmf = request.ImfBmf,
                    TaxYear = md.Year,
                    TaxMonth = md.Month,
                    IDRSString = strIDRS,
                    IDRSEntityString = strIDRSEntity,
                    CFOLString = strCFOL,
                    CFOLEntityString = strCFOLEntity
                };
            }).ToList();
        }

        private static IEnumerable<DateTime> GenerateModuleDates(ProcessIRSRequest request)
        {
            var dates = new List<DateTime>();
            // Tax type codes 1 and 3 step quarterly and all others step yearly. For example,
            // 2020-01-01 to 2020-12-31 quarterly gives Jan 1, Apr 1, Jul 1 and Oct 1, and then Dec
            // 31 is appended.
            int cycle = request.TaxType.Code == 1 || request.TaxType.Code == 3 ? 3 : 12;
            var currentDate = request.DateFrom;

            while (currentDate <= request.DateTo)
            {
                dates.Add(currentDate);
                currentDate = currentDate.AddMonths(cycle);
            }

            // If DateFrom is after DateTo the list is empty, and this index throws
            // ArgumentOutOfRangeException.
            if (dates[dates.Count - 1] != request.DateTo)
            {
                dates.Add(request.DateTo);
            }

            return dates;
        }
    }
}
