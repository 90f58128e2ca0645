/*
 * Holds a module's optional start and end dates and two flags; either date may be null.
 */
using System;

namespace PICalcService.Core.Entities
{
    public class ModInfo
    {
        public int ModNo { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int FlagUO { get; set; }

        public bool FlagComp { get; set; }
    }
}
