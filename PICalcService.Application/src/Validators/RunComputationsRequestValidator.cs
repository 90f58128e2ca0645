/*
 * Checks a RunComputationsRequest in a fixed order and reports the result through a Result instead
 * of exceptions: the message of the first failing check, or Success true with no message when all
 * checks pass.
 */
using PICalcService.Application.Models;
using System;

namespace PICalcService.Application.Validators
{
    public static class RunComputationsRequestValidator
    {
        public static Result Validate(RunComputationsRequest request)
        {
            if (request == null)
            {
                return new Result 
                { 
                    Success = false, 
                    Message = "Invalid request." 
                };
            }

            // Only calculation type 2 is accepted; any other value, 0 included, fails.
            if (request.CalculationType != 2)
            {
                return new Result 
                { 
                    Success = false, 
                    Message = "Invalid calculation type." 
                };
            }

            if (request.RunMethodId == 0)
            {
                return new Result 
                { 
                    Success = false, 
                    Message = "Invalid run method." 
                };
            }

            // RunToDate is checked before ModNo, so a request that fails both reports the run-to
            // date.
            if (!RunToDateIsValid(request.RunToDate))
            {
                return new Result 
                { 
                    Success = false, 
                    Message = "Invalid run to date." 
                };
            }

            if (request.ModNo == 0)
            {
                return new Result
                {
                    Success = false,
                    Message = "Invalid module."
                };
            }

            return new Result 
            { 
                Success = true 
            };
        }

        /// <summary>
        /// Both bounds are inclusive, so the first and last days of the range pass, while a default
        /// DateTime falls below the lower bound and fails.
        /// </summary>
        private static bool RunToDateIsValid(DateTime runToDate)
        {
            return runToDate >= new DateTime(1954, 1, 1) &&
                   runToDate <= new DateTime(2100, 12, 31);
        }
    }
}
