/*
 * Calls the native QUAMERAGetData library once with a current and a new table set, then hands its
 * output pointer to the parser. Control runs from reading the data path setting, through the
 * native call and its return-code check, to parsing and freeing the output BSTR. The output string
 * is freed on both the success and the failure path. Parsing must come before freeing because the
 * parser reads that memory.
 */
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace PICalcService.QUAMERAGetData
{
    public class WrapperQUAMERAGetData : IWrapperQUAMERAGetData
    {


        /// <summary>
        /// Cdecl entry taking forty table arrays, the twenty current ones and then the twenty new
        /// ones, in the order of the input class properties; outFiles is passed by reference so the
        /// library can return a pointer to its output.
        /// </summary>
        [DllImport("QUAMERAGetData.dll", EntryPoint = "QUAMERAGetData_func2", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int QUAMERAGetData_func2([In] int tinCnt, [In] int callCode, byte[] idrs, byte[] cfol,
                                                   [In] SModule[] currModule, [In] STran[] currTran, [In] SModVal[] currModval, [In] STranVal[] currTranval, [In] SStatus[] currStatus, [In] SNotice[] currNotice, [In] SMfstat[] currMfstat, [In] SAbstract[] currAbstract, [In] SLiability[] currLiability, [In] SRetAbstr[] currRetAbstr, [In] Statered[] currStatered, [In] STinVal[] currTinVal, [In] STranProc[] currTranProc, [In] STaxType[] currTaxType, [In] STranCanc[] currTranCanc, [In] STranCode[] currTranCode, [In] SCycle[] currCycle, [In] SEstCorpCalc[] currEstCorpCalc, [In] SEstCorpOther[] currEstCorpOther, [In] SPenMain[] currPenMain,
                                                  [In] SModule[] newModule, [In] STran[] newTran, [In] SModVal[] newModVal, [In] STranVal[] newTranVal, [In] SStatus[] newStatus, [In] SNotice[] newNotice, [In] SMfstat[] newMfstat, [In] SAbstract[] newAbstract, [In] SLiability[] newLiability, [In] SRetAbstr[] newRetAbstr, [In] Statered[] newStatered, [In] STinVal[] newTinVal, [In] STranProc[] newTranProc, [In] STaxType[] newTaxType, [In] STranCanc[] newTranCanc, [In] STranCode[] newTranCode, [In] SCycle[] newCycle, [In] SEstCorpCalc[] newEstCorpCalc, [In] SEstCorpOther[] newEstCorpOther, [In] SPenMain[] newPenMain,
                                                  [In] SValCode[] valCodes, [In, Out] ref IntPtr outFiles, byte[] sysDataPath);

        /// <summary>
        /// Injected through the constructor; it turns the output pointer into the response.
        /// </summary>
        private readonly IParserQUAMERAGetData _parserQUAMERAGetData;

        public WrapperQUAMERAGetData(IParserQUAMERAGetData parserQUAMERAGetData)
        {
            _parserQUAMERAGetData = parserQUAMERAGetData;
        }

        public ResponseQUAMERAGetData QUAMERAGetData(byte[] bidrs, byte[] bcfol,
                                             InputQUAMERAGetData currentInput, 
                                             InputQUAMERAGetData newInput, SValCode[] valCodes)
        {
            // Starts at zero so the catch block frees a defined value even when the failure
            // happens before the native call runs.
            nint outfile = new IntPtr();

            try
            {
                // The XmlFilePath setting is sent as ASCII bytes; if the setting is missing,
                // GetBytes receives null and throws, and the catch block rethrows that exception.
                var dataPath = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["XmlFilePath"]);

                // Both the count and the call code are fixed at 1; a return of 0 is success, and
                // any other value is treated as failure below.
                int res = QUAMERAGetData_func2(1, 1, bidrs, bcfol,
                               currentInput.Module, currentInput.Tran, currentInput.ModVal, currentInput.TranVal,
                               currentInput.Status, currentInput.Notice, currentInput.Mfstat, currentInput.Abstract,
                               currentInput.Liability, currentInput.RetAbstr, currentInput.Statered, currentInput.TinVal,
                               currentInput.TranProc, currentInput.TaxType, currentInput.TranCanc, currentInput.TranCode,
                               currentInput.Cycle, currentInput.EstCorpCalc, currentInput.EstCorpOther, currentInput.PenMain, newInput.Module, newInput.Tran, newInput.ModVal, newInput.TranVal,
                               newInput.Status, newInput.Notice, newInput.Mfstat, newInput.Abstract,
                               newInput.Liability, newInput.RetAbstr, newInput.Statered, newInput.TinVal,
                               newInput.TranProc, newInput.TaxType, newInput.TranCanc, newInput.TranCode,
                               newInput.Cycle, newInput.EstCorpCalc, newInput.EstCorpOther,
                               newInput.PenMain, valCodes, ref outfile, dataPath);

                if (res != 0)
                {
                    // The message carries the return code and both buffers decoded with the
                    // default encoding, so the failing request can be identified.
                    throw new Exception($"Result with error QUAMERAGetData.dll N:{res}; idrs: {Encoding.Default.GetString(bidrs)}; cfol: {Encoding.Default.GetString(bcfol)}");
                }

                var response = _parserQUAMERAGetData.ParserCSV(outfile);

                // Freed only after parsing; ParserCSV has already copied the text, so the response
                // does not depend on this memory.
                Marshal.FreeBSTR(outfile);

                return response;
            }
            catch(Exception e)
            {
                // This one path handles failures from the setting lookup, the native call, the
                // return-code check and the parser alike.
                Marshal.FreeBSTR(outfile);
                
                throw e;
            }
        }
    }
}
