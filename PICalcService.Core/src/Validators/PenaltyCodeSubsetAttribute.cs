/*
 * Checks the whole request: every InterestPenaltyCode other than "interest" must match the
 * PenSection of some PenMain entry. The attribute's own value is ignored, and the PICalcRequest is
 * read from the validation context.
 */
using PICalcService.Core.Requests;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace PICalcService.Core.Validators
{
    public class PenaltyCodeSubsetAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {

            // The validated object must be a PICalcRequest; for any other type instance is null
            // and the next line throws.
            var instance = validationContext.ObjectInstance as PICalcRequest;
            var interestPenaltyCodes = instance.CalcInfo?.InterestPenaltyCode;
            if (interestPenaltyCodes == null) { return ValidationResult.Success; } 

            interestPenaltyCodes = interestPenaltyCodes.Where(ipc => ipc != "interest");
            if (interestPenaltyCodes.Count() == 0) { return ValidationResult.Success; } 

            var penMain = instance.PenMain;
            // With no PenMain, every remaining code is reported. Example: the codes "interest" and
            // "6651 (a)(3)" pass against a PenMain holding "6651 (a)(3)".
            if (penMain == null) 
            {
                return new ValidationResult($"Invalid InterestPenaltyCode(s): {string.Join(", ", interestPenaltyCodes)}. These codes are not part of PenMain.");
            }

            var validPenSectionCodes = new HashSet<string>(penMain.Select(p => p.PenSection));

            var invalidPenSections = interestPenaltyCodes.Where(code => !validPenSectionCodes.Contains(code));

            if (invalidPenSections.Any())
            {
                return new ValidationResult($"Invalid InterestPenaltyCode(s): {string.Join(", ", invalidPenSections)}. These codes are not part of PenMain.");
            }

            return ValidationResult.Success;
        }
    }
}
