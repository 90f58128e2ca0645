/*
 * Contract for parsing native result text into a ResponseINPenalty.
 */
using System;
using PICalcService.Core.Responses;

namespace PICalcService.INPenalty
{
		public interface IParserINPenalty
		{
				ResponseINPenalty ParserCSV(IntPtr tables);
		}
}
