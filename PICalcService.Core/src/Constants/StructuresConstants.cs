/*
 * Integer size and length limits. As const fields they are compiled into each caller, so changing
 * one needs dependents rebuilt.
 */
namespace PICalcService.Core.Constants
{
    public static class StructuresConstants
    {
        public const int TIN_SZ = 21;
        public const int JUR_SZ = 4;
        public const int MAX_LENGTH_SOLCOMM = 251;
        public const int MAX_LENGTH_TXNCOMM = 251;
        public const int MAX_LENGTH_ABBRCOMM = 26;
    }
}
