/*
 * Takes two byte buffers, current and new table sets and value codes, and returns a parsed
 * response.
 */
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;

namespace PICalcService.QUAMERAGetData
{
    public interface IWrapperQUAMERAGetData
    {
        ResponseQUAMERAGetData QUAMERAGetData(byte[] bidrs, byte[] bcfol, InputQUAMERAGetData currentInput,
                                      InputQUAMERAGetData newInput, SValCode[] valCodes);
    }
}
