/*
 * Calculation kinds returned by PenCodesConstants.GetPenaltyType; the default value 0 is FTPCalc.
 */
namespace PICalcService.Core.Enums
{
    public enum PenaltyType
    {
        FTPCalc = 0,
        AccCalc = 1,
        EstIndCalc = 2
    }
}
