/*
 * Calls INCalc_func in INCalc.dll with the prepared tables and penalties, then has the parser turn
 * the BSTR that the function writes back into a response. A nonzero return code becomes an
 * exception carrying that code, and parsing is skipped. In every case, including that one, the
 * finally block frees the result string after the call and any parsing are done.
 */
using System;
using System.Runtime.InteropServices;
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;

namespace PICalcService.INCalc
{
    /// <summary>
    /// Runs the native interest calculation and returns its text result parsed into a response.
    /// </summary>
    public class WrapperINCalc : IWrapperINCalc
    {
        private readonly IParserINCalc _parserINCalc;

        public WrapperINCalc(IParserINCalc parserINCalc)
        {
            _parserINCalc = parserINCalc;
        }

        public ResponseINCalc RunComps(InputINCalc input, SRunPen[] penalties)
        {
            IntPtr rpResultText = default(IntPtr);
            try
            {
                int res = INCalc_func(input.Transcripts, input.ModuleSummaries, input.InterestTables, input.RunSets,
                    input.TranCodes, penalties, 0, ref rpResultText);
                if (res != 0)
                {
                    // For example, a return code of 3 throws with the message "Result with error
                    // INCalc.dll N:3", and any string the function wrote is still freed by the
                    // finally block.
                    throw new Exception($"Result with error INCalc.dll N:{res}");
                }
                return _parserINCalc.ParserCSV(rpResultText);
            }
            finally
            {
                // The result is freed only after parsing has read it; freeing zero does nothing.
                Marshal.FreeBSTR(rpResultText);
            }
        }

        /// <summary>
        /// The six tables are marshalled into the call only. The result pointer is passed by
        /// reference so the function can set it, and the caller then owns that string and frees it
        /// as a BSTR.
        /// </summary>
        [DllImport("INCalc.dll", EntryPoint = "INCalc_func", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int INCalc_func(
            [In] STranscript[] rpTranscript, [In] SModuleSummary[] rpModSum, [In] SInterestTable[] rpIntTbls,
            [In] SRunSet[] rpRunSet, [In] STranCodeINCalc[] rpTranCodes, [In] SRunPen[] rpPenalties,
            [In] int DebugOptions, [In, Out] ref IntPtr rpResultText);
    }
}
