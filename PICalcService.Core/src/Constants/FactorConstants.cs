/*
 * Lookup from a numeric key plus a flag to display text. Keys 1 to 6 and 8 exist for both flag
 * values, and key 8 gives the same text either way. Key 7, or any other missing pair, throws
 * KeyNotFoundException through the indexer and makes TryGetValue return false.
 */
using System.Collections.Generic;

namespace PICalcService.Core.Constants
{
    public static class FactorConstants
    {    

        public static readonly Dictionary<(int Key, bool Overpay), string> FactorDictionary = new Dictionary<(int, bool), string>
        {
            {(1, true), "Underpay"},
            {(2, true), "Underpay LCU"},
            {(3, true), "Overpay"},
            {(4, true), "Overpay GATT"},
            {(5, true), "Motivated"},
            {(6, true), "Motivated LCU"},
            {(8, true), "Super GATT"},
            {(1, false), "Under"},
            {(2, false), "Under LCU"},
            {(3, false), "Over"},
            {(4, false), "GATT"},
            {(5, false), "Mot"},
            {(6, false), "Mot LCU"},
            {(8, false), "Super GATT"}
        };
    }
}
