/*
 * Maps penalty section strings to integer codes and sorts codes into calculation kinds. Lookups in
 * PenCodes are exact string matches, spaces and parentheses included. Several sections share one
 * code, so the mapping cannot be reversed to a single section.
 */
using PICalcService.Core.Enums;
using System.Collections.Generic;

namespace PICalcService.Core.Constants
{
    public static class PenCodesConstants
    {
        public static readonly Dictionary<string, int> PenCodes = new Dictionary<string, int>
        {
            {"6651 (a)(1)", 100001},
            {"6651 (f)", 100001},
            {"6651 (a)(2)", 100002},
            {"6651 (a)(3)", 100003},
            {"6654", 101002},
            {"6663", 102001},
            {"6662 (c)", 103001},
            {"6662 (d)", 103002},
            {"6662 (e)", 103003},
            {"6662 (h)", 103003},
            {"6662 (b)(6)", 103003},
            {"6662 (i)", 103003},
            {"6662 (j)", 103003},
            {"6662A (a)", 103003},
            {"6662A (c)", 103003},
            {"6676", 103003}
        };
        private static readonly HashSet<int> FTPCodes = new HashSet<int> { 100001, 100002, 100003 };
        private static readonly HashSet<int> AccCodes = new HashSet<int> { 102001, 103001, 103002, 103003 };

        // Penalty type logic
        public static PenaltyType GetPenaltyType(int penCode)
        {
            // The first code set is checked before the second. Any other value falls through to
            // EstIndCalc, such as 101002 from "6654", or a code that is not in PenCodes at all.
            if (FTPCodes.Contains(penCode)) return PenaltyType.FTPCalc;
            if (AccCodes.Contains(penCode)) return PenaltyType.AccCalc;
            return PenaltyType.EstIndCalc;
        }
    }
}
