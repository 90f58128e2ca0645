/*
 * Contract that builds native penalty input plus estimated-individual records from process input
 * and fetched data.
 */
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System.Collections.Generic;

namespace PICalcService.INPenalty
{
		public interface IPrepareInputStructuresINPenalty
		{
				(InputINPenalty, IEnumerable<EstIndOtherModel>) GetStructsINPenalty(InputProcessModel inputProcess, ResponseProcessQUAMERAGetData response);
		}
}
