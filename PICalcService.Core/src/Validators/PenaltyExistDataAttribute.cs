/*
 * Checks the whole request: each PenMain section that is also listed in InterestPenaltyCode needs
 * penalty data, meaning an entry with that PenSection in FTP_Calc, in Acc_Calc or in the single
 * EstInd_Calc. When PenMain is absent, the check passes.
 */
using PICalcService.Core.Requests;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace PICalcService.Core.Validators
{
    public class PenaltyExistDataAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var instance = validationContext.ObjectInstance as PICalcRequest;
            var interestPenaltyCodes = instance.CalcInfo?.InterestPenaltyCode;
            var penMain = instance.PenMain;
            if (penMain == null) 
            {
                return ValidationResult.Success;
            }

            var ftp = instance.FTP_Calc; 
            var acc = instance.Acc_Calc; 
            var estInd = instance.EstInd_Calc;


            var penSectionsInMain = penMain.Select(p => p.PenSection);
            // A set, so a section repeated across the data collections counts once.
            var penSectionsData = new HashSet<string>();

            ftp?.ToList().ForEach(f => penSectionsData.Add(f.PenSection));

            acc?.ToList().ForEach(a => penSectionsData.Add(a.PenSection));

            if (estInd != null)
            {
                penSectionsData.Add(estInd.PenSection);
            }

            // Sections missing from InterestPenaltyCode are skipped, so a null list reports
            // nothing. Example: PenMain holds "6651 (a)(3)" and InterestPenaltyCode lists it, but
            // FTP_Calc, Acc_Calc and EstInd_Calc do not carry it, so it is named in the error.
            var codesWithoutData = penSectionsInMain
                                         .Where(code => interestPenaltyCodes != null && interestPenaltyCodes.Contains(code))
                                         .Where(code => !penSectionsData.Contains(code))
                                         .ToList();

            if (codesWithoutData.Any())
            {
                return new ValidationResult($"Invalid Penalties: {string.Join(", ", codesWithoutData)}. " +
                    $"These codes do not have defined penalties.");
            }

            return ValidationResult.Success;
        }
    }
}
