/*
 * Carries a module number with its CCode and CompoundDT as plain ints.
 */
namespace PICalcService.Core.Entities.Dll
{
    public class ModInfoDll
    {
        public int ModNo { get; set; }

        public int CCode { get; set; }

        public int CompoundDT { get; set; }
    }
}
