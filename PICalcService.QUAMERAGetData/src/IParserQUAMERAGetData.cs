/*
 * Contract for turning the native library's table output into a parsed response.
 */
using PICalcService.Core.Responses;

namespace PICalcService.QUAMERAGetData
{
    public interface IParserQUAMERAGetData
    {
        ResponseQUAMERAGetData ParserCSV(nint tables);
    }
}
