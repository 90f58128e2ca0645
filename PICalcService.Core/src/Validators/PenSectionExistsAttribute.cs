/*
 * Validation attribute that rejects a string that is not a key in PenCodesConstants.PenCodes. Null
 * and non-string values pass, and a set ErrorMessage replaces the default text.
 */
using PICalcService.Core.Constants;
using System.ComponentModel.DataAnnotations;

namespace PICalcService.Core.Validators
{
    public class PenSectionExistsAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var penSection = value as string;

            if (penSection != null && !PenCodesConstants.PenCodes.ContainsKey(penSection))
            {
                return new ValidationResult(ErrorMessage ?? $"The pen section '{penSection}' does not exist.");
            }

            return ValidationResult.Success;
        }
    }
}
