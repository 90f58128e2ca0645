using System;

namespace PICalcService.Core.Attributes
{
    /// <summary>
    /// Names the source property a value comes from, with optional conversion to bool or to a date.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MapFromDllAttribute : Attribute
    {
        // Nombre de la propiedad en el origen
        public string DllProperty { get; }

        // Convertir a bool
        public bool ConvertToBool { get; }

        // Valor String que corresponde a 'true'  (ej: "1", "T", "01")
        public string TrueStringValue { get; }

        // Valor String que corresponde a 'false' (ej: "0", "F", "00")
        public string FalseStringValue { get; }

        public bool ConvertToDateTime { get; }
        public DateTime DefaultDateTimeValue { get; }
        public MapFromDllAttribute(string dllProperty,
        bool convertToBool = false,
        string trueStringValue = null,
        string falseStringValue = null,
        bool asciiDates = false,
        string defaultDateTimeValue = "0001-01-01")
        {
            DllProperty = dllProperty;
            ConvertToBool = convertToBool;
            TrueStringValue = trueStringValue;
            FalseStringValue = falseStringValue;
            ConvertToDateTime = asciiDates;
            // A default date string that cannot be parsed gives DateTime.MinValue, which is also
            // the date the default "0001-01-01" parses to. Parsing follows the current culture.
            DefaultDateTimeValue = DateTime.TryParse(defaultDateTimeValue, out var dateResult) ? dateResult : DateTime.MinValue;
           
        }
    }

}
