/*
 * Groups twelve sequences of the Dll-namespace record types, one property per record kind. With no
 * JsonProperty attributes the serializer uses the property names as written. A sequence that is
 * never assigned stays null, not empty.
 */
using PICalcService.Core.Entities.Dll;
using System.Collections.Generic;

namespace PICalcService.Core.Responses
{
    public class ResponseQUAMERAGetData
    {
        public IEnumerable<AbstractDll> Abstracts { get; set; }
        public IEnumerable<LiabilityDll> Liabilities { get; set; }
        public IEnumerable<MFStatDll> MFStats { get; set; }
        public IEnumerable<ModuleDll> Modules { get; set; }
        public IEnumerable<ModValDll> ModVals { get; set; }
        public IEnumerable<NoticeDll> Notices { get; set; }
        public IEnumerable<RetAbstractDll> RetAbstracts { get; set; }
        public IEnumerable<StateRedDll> StateReds { get; set; }
        public IEnumerable<StatusDll> Statuses { get; set; }
        public IEnumerable<TinValDll> TinVals { get; set; }
        public IEnumerable<TranDll> Trans { get; set; }
        public IEnumerable<TranValDll> TranVals { get; set; }
    }
}
