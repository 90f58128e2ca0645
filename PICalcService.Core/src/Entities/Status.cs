/*
 * Holds one status entry for a module with its code, cycle, DateTime date and amount. It adds two
 * cycle delays, the next notice number, two string codes and a counter.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class Status
    {
        public int ModNo { get; set; }

        public int StatCd { get; set; }

        public int StatCyc { get; set; }

        public DateTime StatDt { get; set; }

        public double StatAmt { get; set; }

        public int CycleDelay { get; set; }

        public int NextNoticeNo { get; set; }

        public int BalCycleDelay { get; set; }

        public string DpsCd { get; set; }

        public string TmiaCd { get; set; }

        public int StatCdCounter { get; set; }
    }
}
