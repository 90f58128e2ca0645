/*
 * Holds one status entry for a module. It has a code, cycle, DateTime date and amount, several
 * string and int codes, an extension date, a counter and MFOther.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class MFStat
    {
        public int ModNo { get; set; }

        public int MFStatCd { get; set; }

        public int MFStatCyc { get; set; }

        public DateTime MFStatDt { get; set; }

        public double MFStatAmt { get; set; }

        public string MFStatInd { get; set; }

        public int MFSelCd { get; set; }

        public string MFStatAoCd { get; set; }

        public DateTime MFExtDt { get; set; }

        public int MFStatCdCounter { get; set; }

        public string MFOther { get; set; }
    }
}
