using PICalcService.Core.Structs;

namespace PICalcService.INCalc
{
    /// <summary>
    /// Input tables for one interest calculation, one array per table; the constructor gives every
    /// table exactly one default entry, which also ends each filled table.
    /// </summary>
    public class InputINCalc
    {
        public STranscript[] Transcripts { get; set; }
        public SModuleSummary[] ModuleSummaries { get; set; }
        public SInterestTable[] InterestTables { get; set; }
        public SRunSet[] RunSets { get; set; }
        public STranCodeINCalc[] TranCodes { get; set; }

        public InputINCalc()
        {
            InterestTables = new SInterestTable[1];
            ModuleSummaries = new SModuleSummary[1];
            RunSets = new SRunSet[1];
            TranCodes = new STranCodeINCalc[1];
            Transcripts = new STranscript[1];
        }
    }
}
