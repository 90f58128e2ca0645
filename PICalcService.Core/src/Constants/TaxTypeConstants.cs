/*
 * Fixed set of integer tax type codes, meant for membership checks with Contains.
 */
using System.Collections.Generic;

namespace PICalcService.Core.Constants
{
    public static class TaxTypeConstants
    {
        public static readonly HashSet<int> BMF_TAX_TYPES_CODE = new HashSet<int> { 5, 51, 52, 53, 77, 78 };
    }
}
