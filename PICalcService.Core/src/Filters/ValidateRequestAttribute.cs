using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace PICalcService.Core.Filters
{
    /// <summary>
    /// Action filter that rejects a request with 400 Bad Request when any action argument is null
    /// or fails data-annotation validation, including nested objects and collection items.
    /// </summary>
    public class ValidateRequestAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Check for null arguments
            if (actionContext.ActionArguments.ContainsValue(null))
            {
                // Any null argument short-circuits the filter, so no validation runs and the
                // action is not executed.
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid request.");
                return;
            }

            // Perform the validation.
            var validationResults = new List<ValidationResult>();

            // Validate all incoming arguments.
            foreach (var argument in actionContext.ActionArguments.Values)
            {
                try
                {
                    // Validation errors from every argument are gathered into one list rather than
                    // stopping at the first failure.
                    ValidateObject(argument, validationResults);
                }
                catch (ValidationException ex)
                {
                    validationResults.Add(new ValidationResult(ex.Message));
                }
            }

            // Fail if we have any validation errors.
            if (validationResults.Count > 0)
            {
                // Distinct keeps one message per text when the same rule fails on several items,
                // such as two list entries missing the same field.
                var messages = validationResults.Select(vr => vr.ErrorMessage).Distinct().ToList();
                // Setting Response makes Web API skip the action; messages are joined with "; ".
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, string.Join("; ", messages));
            }

            // Runs after the error response is set too; the assigned Response still stops the
            // action.
            base.OnActionExecuting(actionContext);
        }

        /// <summary> 
        /// Validate an object. 
        /// </summary> 
        private void ValidateObject(object model, List<ValidationResult> validationResults)
        {
            // Recursion stops at null values and simple types, so only complex objects are walked.
            if (model == null || IsSimpleType(model.GetType()))
            {
                // Null values and simple types need no further checks.
                return;
            }

            try
            {
                var validationContext = new System.ComponentModel.DataAnnotations.ValidationContext(model, null, null);
                List<ValidationResult> objError = new List<ValidationResult>();
                // The final true makes TryValidateObject check all attributes, not only Required.
                bool isValid = Validator.TryValidateObject(model, validationContext, objError, true); //Validation
                if (!isValid)
                    validationResults.AddRange(objError);

                // Every public property but an indexer is walked recursively with no cycle guard,
                // so an object graph that refers back to itself would recurse without end.
                foreach (var child in model.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                {
                    try
                    {
                        var childValue = child.GetValue(model);
                        // Strings are IEnumerable of char and are kept out of the collection
                        // branch so they are treated as simple values.
                        if (childValue is System.Collections.IEnumerable && !(childValue is string))
                        {
                            // Validate each child item in the collection.
                            foreach (var collectionItem in (System.Collections.IEnumerable)childValue)
                            {
                                ValidateObject(collectionItem, validationResults);
                            }
                        }
                        else
                        {
                            // Validate child object if not in a collection.
                            ValidateObject(childValue, validationResults);
                        }
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Fail validation if an exception is thrown while trying to determine the value of a property.
                        throw ex.InnerException;
                    }
                }
            }
            catch (ValidationException ex)
            {
                // Fail validation if an exception is thrown while trying to validate an object with a validation attribute.
                validationResults.Add(new ValidationResult(ex.Message));
            }
        }

        /// <summary>
        /// Determines if the type is simple type.
        /// </summary>
        private bool IsSimpleType(Type type)
        {
            // Nullable wrappers are unwrapped, so int? and DateTime? count as simple just like int
            // and DateTime.
            return type.IsPrimitive ||
                   new Type[] {
                       typeof(String),
                       typeof(Decimal),
                       typeof(DateTime),
                       typeof(DateTimeOffset),
                       typeof(TimeSpan),
                       typeof(Guid)
                   }.Contains(type) ||
                   (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsSimpleType(type.GetGenericArguments()[0]));
        }


    }
}
