/*
 * Validation attribute that rejects a server name unless it equals, case-sensitively, the Name of
 * some Server. The check uses an IRepository<Server> resolved through the Web API dependency
 * resolver on each call.
 */
using PICalcService.Core.Entities;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Http;
using PICalcService.Core.Interfaces;
using WebApi.StructureMap;

namespace PICalcService.Core.Validators
{
    public class ServerExistsAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var serverName = value as string;

            if (serverName != null)
            {
                var serverRepo = GlobalConfiguration.Configuration.DependencyResolver.GetService<IRepository<Server>>();
                // The value passes if no repository resolves, or if the value is null or not a
                // string.
                if (serverRepo != null && !serverRepo.GetAll().Any(s => s.Name == serverName))
                {
                    return new ValidationResult(ErrorMessage ?? $"The server '{serverName}' does not exist.");
                }
            }

            return ValidationResult.Success;
        }
    }
}
