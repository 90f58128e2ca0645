/*
 * Checks a CalcInfoModel before calculation and throws PICalcRequestValidationException with a
 * message naming the first failing check; when all checks pass it returns normally, though an
 * empty DateTo has been filled in on the model.
 */
using PICalcService.Core.Exceptions;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;

namespace PICalcService.Application.Validators
{
    public static class PICalcRequestValidator
    {
        public static void Validate(CalcInfoModel model)
        {
            if (model == null)
            {
                throw new PICalcRequestValidationException("Invalid request.");
            }

            if (string.IsNullOrWhiteSpace(model.TaxId))
                throw new PICalcRequestValidationException("TaxId cannot be empty.");

            if (string.IsNullOrWhiteSpace(model.TaxType))
                throw new PICalcRequestValidationException("TaxType cannot be empty.");

            if (!DateTimeHelper.IsValidDate(model.DateFrom))
                throw new PICalcRequestValidationException("DateFrom is not a valid date.");

            // An empty or whitespace DateTo is overwritten with DateFrom on the caller's model, so
            // a request with one date validates as a single-point range.
            if (string.IsNullOrWhiteSpace(model.DateTo))
                model.DateTo = model.DateFrom;

            if (!DateTimeHelper.IsValidDate(model.DateTo))
                throw new PICalcRequestValidationException("DateTo is not a valid date.");

            var dateFrom = DateTimeHelper.ParseDate(model.DateFrom);
            var dateTo = DateTimeHelper.ParseDate(model.DateTo);

            // Equal dates pass; only a DateFrom strictly later than DateTo fails.
            if (dateFrom > dateTo)
                throw new PICalcRequestValidationException("DateFrom cannot be later than DateTo.");
        }
    }
}
