/*
 * Validation attribute that accepts a value that is null, empty or exactly the configured length,
 * and rejects any other string.
 */
using System.ComponentModel.DataAnnotations;

namespace PICalcService.Core.Validators { 
    public class ExactLengthOrEmptyAttribute : ValidationAttribute
    {
        private readonly int _exactLength;

        public ExactLengthOrEmptyAttribute(int exactLength)
        {
            _exactLength = exactLength;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A non-string value becomes null through the as cast and so passes. With a length of
            // 9, "123456789" passes and "12345" fails.
            var stringValue = value as string;
            if (string.IsNullOrEmpty(stringValue) || stringValue.Length == _exactLength)
            { 
                return ValidationResult.Success;
            }

            return new ValidationResult(
                string.Format("The field {0} must be empty or exactly {1} characters long.", validationContext.DisplayName, _exactLength)
            );
        }
    }
}
