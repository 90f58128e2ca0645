/*
 * Returns a saved response instead of calling the native library, ignoring every argument and
 * deserializing a fixed JSON file from the local disk.
 */
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;
using Newtonsoft.Json;
using System.IO;

namespace PICalcService.QUAMERAGetData
{
    public class WrapperQUAMERAGetDataMock : IWrapperQUAMERAGetData
    {
        public ResponseQUAMERAGetData QUAMERAGetData(byte[] bidrs, byte[] bcfol, InputQUAMERAGetData currentInput, 
                                             InputQUAMERAGetData newInput, SValCode[] valCodes)
        {
            string filePath = "C:\\Users\\devuser\\Documents\\projects\\picalcservice\\WrapperQUAMERAGetData\\Mocks\\resultQUAMERAGetData.json";

            return ReadJsonFile(filePath);
        }

        /// <summary>
        /// Reads the whole file at once, so a missing file makes File.ReadAllText throw; Json.NET
        /// then maps properties by name onto the response.
        /// </summary>
        private ResponseQUAMERAGetData ReadJsonFile(string filePath)
        {
            string json = File.ReadAllText(filePath);

            return JsonConvert.DeserializeObject<ResponseQUAMERAGetData>(json);
        }
    }
}
