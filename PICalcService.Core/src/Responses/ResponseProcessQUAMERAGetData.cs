using PICalcService.Core.Entities;
using System.Collections.Generic;

namespace PICalcService.Core.Responses
{
    /// <summary>
    /// Same record kinds as ResponseQUAMERAGetData but typed with the Core entities; property names
    /// match one to one, so a kind added to one class has to be added to the other.
    /// </summary>
    public class ResponseProcessQUAMERAGetData
    {
        public IEnumerable<Abstract> Abstracts { get; set; }
        public IEnumerable<Liability> Liabilities { get; set; }
        public IEnumerable<MFStat> MFStats { get; set; }
        public IEnumerable<Module> Modules { get; set; }
        public IEnumerable<ModVal> ModVals { get; set; }
        public IEnumerable<Notice> Notices { get; set; }
        public IEnumerable<RetAbstract> RetAbstracts { get; set; }
        public IEnumerable<StateRed> StateReds { get; set; }
        public IEnumerable<Status> Statuses { get; set; }
        public IEnumerable<TinVal> TinVals { get; set; }
        public IEnumerable<Tran> Trans { get; set; }
        public IEnumerable<TranVal> TranVals { get; set; }
    }
}
