/*
 * Turns a tab-separated table inside a larger result string into a list of T. ParseTable finds the
 * block between the start tag (@|~, the table name and a line break) and the next end tag (~@| and
 * the name). ExtractTableLines cuts that block into lines, and ParseLine maps each line's columns
 * onto T's public properties by position. The carryReturn flag picks CRLF or LF for both the start
 * tag and the line split, so it must match the text.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.QUAMERAGetData
{
    public static class CSVParser<T> where T : class, new()

    {
        private const string TABLE_START_EXPORT = "@|~";
        private const string TABLE_END_EXPORT = "~@|";

        public static IEnumerable<T> ParseTable(string resultText, string tableName, bool carryReturn = true)
        {
            try
            {
                var lines = ExtractTableLines(resultText, tableName, carryReturn);
                return lines.Select(line => ParseLine(line)).ToList();

            }
            catch (Exception ex) { throw ex; }
        }

        private static IEnumerable<string> ExtractTableLines(string resultText, string tableName, bool carryReturn)
        {
            if (string.IsNullOrWhiteSpace(resultText)) { throw new InvalidOperationException("Text for parser is empty."); }

            var startTableTag = GetTableStartTag(tableName, carryReturn);
            var endTableTag = GetTableEndTag(tableName);

            // The first start tag is used, and the first end tag after it.
            var startPos = resultText.IndexOf(startTableTag, StringComparison.Ordinal);
            // Searching from the start position means an end tag that comes before the table is
            // never picked. Math.Max turns the -1 of a missing start tag into 0 so the search does
            // not throw, and AreValidPositions then rejects it.
            var endPos = resultText.IndexOf(endTableTag, Math.Max(startPos, 0), StringComparison.Ordinal);

            if (!AreValidPositions(startPos, endPos))
                throw new InvalidOperationException("Not found tags of start and end tag.");

            return ExtractTableLines(resultText, startPos, startTableTag.Length, endPos, carryReturn);
        }

        private static string GetTableStartTag(string tableName, bool carryReturn)
        {
            var tag = TABLE_START_EXPORT + tableName;
            var delimiter = carryReturn ? "\r\n" : "\n";

            return tag + delimiter;
        }

        private static string GetTableEndTag(string tableName)
        {
            return TABLE_END_EXPORT + tableName;
        }

        private static bool AreValidPositions(int startPos, int endPos)
        {
            return startPos != -1 && endPos != -1;
        }

        private static IEnumerable<string> ExtractTableLines(string resultText, int startPos, int startTagLength, int endPos, bool carryReturn)
        {
            // Content begins right after the start tag, whose trailing line break is part of the
            // tag. Example: start 10, a 9-character tag and end 40 give 21 characters read from
            // index 19.
            var length = endPos - (startPos + startTagLength);
            var table = resultText.Substring(startPos + startTagLength, length);
            var delimiter = carryReturn ? "\r\n" : "\n";

            // RemoveEmptyEntries drops blank lines, such as an empty piece left by a line break
            // just before the end tag.
            return table.Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static T ParseLine(string line)
        {

            var columns = line.Split(new[] { '\t' });
            var properties = typeof(T).GetProperties();
            int i = 0;

            if (properties.Count() == 0) // If there are no properties in the T type, return an ExpandoObject
            {
                dynamic expandoObj = new ExpandoObject();
                var result = (IDictionary<string, object>)expandoObj;

                foreach (var column in columns)
                {
                    // Example: the line "a\tb" yields Property0 = "a" and Property1 = "b".
                    string key = "Property" + i.ToString();
                    result[key] = columns[i];
                    i++;
                }

                return expandoObj;
            }
            else
            {
                var obj = new T();
                foreach (var property in properties)
                {
                    // Columns match properties in the order GetProperties returns them. Extra
                    // columns are ignored, and properties past the last column keep their
                    // defaults.
                    if (i >= columns.Length) break;
                    
                    // Convert.ChangeType turns the column text into the property type, e.g. "12.5"
                    // into a double, and throws when the text cannot be converted.
                    property.SetValue(obj, Convert.ChangeType(columns[i], property.PropertyType));
                    i++;
                }

                return obj;
            }

        }
    }
}
