using Newtonsoft.Json;
using System;
using System.Globalization;
namespace PICalcService.Core.Converters
{
    /// <summary>
    /// Converts dates to and from compact year-month-day strings. For example, "20240315" reads as
    /// 15 March 2024 at midnight, and that date writes back as "20240315".
    /// </summary>
    public class CustomDateTimeConverter : JsonConverter<DateTime>
    {
        public override DateTime ReadJson(JsonReader reader, Type objectType, DateTime existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Uses the token's string form, so a JSON number 20240315 parses the same way as the
            // string "20240315"; null is an invalid date.
            string dateString = reader.Value?.ToString();
            // ParseExact with the invariant culture allows only eight digits; "2024-03-15" or
            // "2024315" is rejected.
            if (DateTime.TryParseExact(dateString, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateValue))
            {
                return dateValue;
            }
            // A bad value fails the whole deserialization instead of yielding a default date.
            throw new JsonSerializationException("Invalid date format: " + dateString);
        }

        public override void WriteJson(JsonWriter writer, DateTime value, JsonSerializer serializer)
        {
            // The time of day is dropped on write, so values with a time do not round-trip
            // unchanged.
            writer.WriteValue(value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }
    }
}
