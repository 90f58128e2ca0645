/*
 * Copies an object by serializing it to JSON with Json.NET and reading it back.
 */
using Newtonsoft.Json;

namespace PICalcService.Core.Extensions
{
    public static class ExtensionMethods
    {
        public static T DeepCopy<T>(this T self)
        {
            var serialized = JsonConvert.SerializeObject(self);
            return JsonConvert.DeserializeObject<T>(serialized);
        }
    }
}
