/*
 * Two call kinds with explicit values; default(TypeCallIRS) is Entity, value 0.
 */
namespace PICalcService.Core.Enums
{
    public enum TypeCallIRS
    {
        Entity = 0,
        TaxModule = 1
    }
}
