/*
 * Two static checks with the (object, ValidationContext) signature that CustomValidationAttribute
 * accepts. One requires an MM/dd/yyyy date and the other also allows 0, and a null value passes
 * either. Error messages name the field by its JsonProperty key when it has one, so clients see
 * the JSON name.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;

namespace PICalcService.Core.Validators
{
    public static class DateValidator
    {
        public static ValidationResult IsValidDate(object value, ValidationContext context)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            string date = value.ToString();
            var jsonProperty = GetJsonPropertyName(context);

            // Both tests must pass: "02/03/2024" is valid, "2/3/2024" fails the 10-character
            // length and "02/30/2024" fails parsing.
            if (date.Length != 10 || !DateTime.TryParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            {
                return new ValidationResult($"The {jsonProperty} field must be a valid date in MM/dd/yyyy format.");
            }

            return ValidationResult.Success;
        }

        public static ValidationResult IsValidDateAllowZero(object value, ValidationContext context)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            var date = value.ToString();
            var jsonProperty = GetJsonPropertyName(context);

            // The comparison comes after ToString, so both the string "0" and a numeric 0 are
            // accepted.
            if (date == "0")
            {
                return ValidationResult.Success;
            }

            if (date.Length != 10 || !DateTime.TryParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            {
                return new ValidationResult($"{jsonProperty} must be 0 or a valid date in MM/dd/yyyy format.");
            }

            return ValidationResult.Success;
        }

        private static string GetJsonPropertyName(ValidationContext context)
        {
            // MemberName must name a public property of ObjectType, or GetProperty throws or finds
            // nothing and the next line throws.
            var propertyInfo = context.ObjectType.GetProperty(context.MemberName);
            var jsonPropertyAttribute = propertyInfo.GetCustomAttribute<JsonPropertyAttribute>();
            return jsonPropertyAttribute == null ? context.MemberName : jsonPropertyAttribute.PropertyName;
        }
    }
}
