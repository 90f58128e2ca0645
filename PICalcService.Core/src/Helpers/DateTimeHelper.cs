/*
 * Static date helpers: invariant-culture parsing, either lenient (throwing or boolean) or exact
 * against a format returning null on mismatch, plus a yyyyMMdd integer form and inclusive range
 * checks.
 */
using System;
using System.Globalization;

namespace PICalcService.Core.Helpers
{
    public static class DateTimeHelper
    {
        public static bool IsValidDate(string dateString)
        {
            DateTime dateValue;
            // The parsed value is discarded; only success matters.
            return DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
        }

        public static DateTime ParseDate(string dateString)
        {
            return DateTime.Parse(dateString, CultureInfo.InvariantCulture);
        }

        public static int ParseInt(this DateTime date)
        {
            // Dates before the 1954 cutoff give 0; later dates give the year, month and day digits
            // run together, so a larger integer means a later date.
            return date < new DateTime(1954, 1, 1) ? 0 : int.Parse(date.ToString(@"yyyyMMdd"));
        }


        public static DateTime? ParseDate(this string dateString, string format)
        {
            if (DateTime.TryParseExact(dateString, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate))
            {
                return parsedDate;
            }
            return null;
        }

        public static bool IsBetween(this DateTime? target, DateTime? startDate, DateTime? endDate)
        {
            // A null target or bound fails the check rather than counting as open-ended.
            if (!target.HasValue || !startDate.HasValue || !endDate.HasValue) return false;

            return target >= startDate &&
                   target <= endDate;
        }

        public static bool IsBetween(this DateTime target, DateTime? startDate, DateTime? endDate)
        {
            return ((DateTime?)target).IsBetween(startDate, endDate);
        }
    }
}
