/*
 * Validation attribute that rejects an int tax type code unless it matches the Code of some
 * TaxType. The check uses an IRepository<TaxType> resolved through the Web API dependency resolver
 * on each call.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Http;
using WebApi.StructureMap;

namespace PICalcService.Core.Validators
{
    public class TaxTypeExistsAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Only a boxed int is checked, so null and other types pass, as does any value when no
            // repository resolves.
            if (value is int taxTypeCd)
            {
                var taxTypeRepo = GlobalConfiguration.Configuration.DependencyResolver.GetService<IRepository<TaxType>>();
                if (taxTypeRepo != null && !taxTypeRepo.GetAll().Any(s => s.Code == taxTypeCd))
                {
                    return new ValidationResult(ErrorMessage ?? $"The tax type '{taxTypeCd}' does not exist.");
                }
            }

            return ValidationResult.Success;
        }
    }
}
