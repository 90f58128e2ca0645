using PICalcService.Core.Requests;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace PICalcService.Core.Validators
{
    /// <summary>
    /// When 6651 (a)(3) is requested and FTP_Calc holds data for it, FTP_Not must hold at least one
    /// notice for it.
    /// </summary>
    public class PenaltyFTPA3NoticeAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var instance = validationContext.ObjectInstance as PICalcRequest;

            if (!(instance.CalcInfo?.InterestPenaltyCode?.Any(c => c == "6651 (a)(3)") ?? false)) //Check if the principal input has the penalty
            {
                return ValidationResult.Success;
            }

            var ftpData = instance.FTP_Calc;
            var ftpNotice = instance.FTP_Not;

            // Without FTP_Calc data for the penalty there is nothing for a notice to apply to, so
            // the check passes.
            bool hasA3Data = ftpData != null && ftpData.Any(f => f.PenSection == "6651 (a)(3)"); //Check if the FTP_Calc has a penalty 6651 (a)(3)

            if (hasA3Data)
            {
                if (ftpNotice == null || !ftpNotice.Any(f => f.PenSection == "6651 (a)(3)")) //Check if FTP_Not contains a penalty 6651 (a)(3) (at least 1 notice)
                {
                    return new ValidationResult("Invalid Penalty: 6651 (a)(3). " +
                        "At least one notice should be defined for this penalty.");
                }
            }
            
            return ValidationResult.Success;
        }
    }
}
