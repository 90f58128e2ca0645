/*
 * Three named kinds with explicit values 0 to 2; default(EstIndOtherType) is Payments.
 */
namespace PICalcService.Core.Enums
{
    public enum EstIndOtherType
    {
        Payments = 0,
        Credits = 1,
        Witholdings = 2
    }
}
