/*
 * Error is -1, BMF is 1 and IMF is 2, so the default value 0 names no member.
 */
namespace PICalcService.Core.Enums
{
    public enum ImfBmfType
    {
        Error = -1,
        BMF = 1,
        IMF = 2
    }
}
