using System;

namespace PICalcService.Core.Helpers
{
    public static class DoubleHelper
    {
        /// <summary>
        /// Values count as equal when exactly equal, when within 0.01 absolutely, or when within 1%
        /// of the larger magnitude. For example, 1000 and 1009 differ by 9, which is less than 10,
        /// so they compare equal.
        /// </summary>
        public static bool CompareDoubles(this double doubleOne, double doubleTwo)
        {
            if (doubleOne == doubleTwo)
            {
                return true;
            }

            var testVal = .01; // most computer calculations are happy within (0.01 of an absolute value) their true values.
            var diff = Math.Abs(doubleOne - doubleTwo);
            if (diff < testVal)
            {
                return true;
            }

            // Relative comparison, suitable for cases in which the computation is iterative
            // and its control variable can vary over many decades of values.
            double largerMagnitude = Math.Max(Math.Abs(doubleOne), Math.Abs(doubleTwo));
            // This relative test only matters once the larger magnitude exceeds 1, where 1% of it
            // is more than 0.01.
            return diff < largerMagnitude * testVal;
        }
    }
}
