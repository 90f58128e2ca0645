/*
 * Contract for running the penalty calculation on a prepared InputINPenalty.
 */
using PICalcService.Core.Responses;

namespace PICalcService.INPenalty
{
	public interface IWrapperINPenalty
	{
		ResponseINPenalty RunPenalty(InputINPenalty input);
	}
}
