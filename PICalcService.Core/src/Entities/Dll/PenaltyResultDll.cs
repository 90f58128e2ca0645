/*
 * A bare record of six int fields and one double amount, all starting at zero, with no behavior of
 * its own.
 */
namespace PICalcService.Core.Entities.Dll
{
    public class PenaltyResultDll
    {
        public int PenCode { get; set; } = 0;
        public int PenNum { get; set; } = 0;
        public int PenDate { get; set; } = 0;
        public double PenAmount { get; set; } = 0.00;
        public int Code { get; set; } = 0;
        public int SuspDate { get; set; } = 0;
        public int AdjDate { get; set; } = 0;
    }
}
