/*
 * Turns the native interest calculation's result pointer into a response.
 */
using System;
using PICalcService.Core.Responses;

namespace PICalcService.INCalc
{
    public interface IParserINCalc
    {
        ResponseINCalc ParserCSV(IntPtr tables);
    }
}
