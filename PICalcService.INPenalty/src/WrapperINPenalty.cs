/*
 * RunPenalty passes every array of an InputINPenalty to the unmanaged INPenalty_func and gets back
 * a result pointer through a ref parameter. It hands that pointer to the injected parser, then
 * releases it with Marshal.FreeBSTR, so the parser must finish reading first.
 */
using System;
using System.Runtime.InteropServices;
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;

namespace PICalcService.INPenalty
{
	public class WrapperINPenalty : IWrapperINPenalty
	{
		/// <summary>
		/// Set once by the constructor and used to turn each native result into a response.
		/// </summary>
		private IParserINPenalty _parserINPenalty;
		public WrapperINPenalty(IParserINPenalty parserINPenalty)
		{
			_parserINPenalty = parserINPenalty;
		}

		public ResponseINPenalty RunPenalty(InputINPenalty input)
		{
			// Stays zero until the native call writes the result pointer through the ref argument.
			IntPtr rpResultText = default(IntPtr);
			try
			{
				// Arguments are matched by position, so their order must follow the extern
				// declaration; 0 fills DebugOptions.
				INPenalty_func( input.RateUnders, input.FTPNotices, input.FTPCalcs, input.FTPAssPayExists, input.FTPAgreements,
					input.FTDRofts, input.FTDNotices, input.FTDMakeUpdates, input.FTDDesgs, input.FTDCredits,
					input.FTDAdditionals, input.EstIndOthers, input.EstIndCalcs, input.EstCorpOthers, input.EstCorpCalcs,
					input.RunPens, input.PenTranscripts, input.PenMains, input.AccCalcs, input.AccAdjTaxItcs,
					input.Modules, input.RunMethods, input.InterestTables, input.RunSets, input.DecRates,
					input.TranCodes, 0, ref rpResultText);
				ResponseINPenalty response = _parserINPenalty.ParserCSV(rpResultText);
				// Released only after parsing, because the response is built from this buffer.
				Marshal.FreeBSTR(rpResultText);
				return response;
			}
			catch (Exception ex)
			{
				// Freed on the failure path too, whether the native call or the parser threw.
				Marshal.FreeBSTR(rpResultText);
				throw ex;
			}
		}

		/// <summary>
		/// The int result of the native call is not used by RunPenalty.
		/// </summary>
		[DllImport("INPenalty.dll", EntryPoint = "INPenalty_func", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int INPenalty_func(				
			[In] SRateUnder[] rpUnderInt, [In] SFTPNotice[] rpFtpNot, [In] SFTPCalc[] rpFtpCalc, [In] SFTPAssPayExist[] rpFtpAssPayExist, [In] SFTPAgreements[] rpFtpAgreements,
			[In] SFTDRoft[] rpFtdRoft, [In] SFTDNotice[] rpFtdNotice, [In] SFTDMakeUpdates[] rpFtdMakeUpDates, [In] SFTDDesg[] rpFtdDesg, [In] SFTDCredits[] rpFtdCredits,
			[In] SFTDAdditional[] rpFtdAdditional, [In] SEstIndOther[] rpEstIndOther, [In] SEstIndCalc[] rpEstIndCalc, [In] SPEstCorpOther[] rpEstCorpOther, [In] SPEstCorpCalc[] rpEstCorpCalc,
			[In] SRunPen[] rpRunPen, [In] SPenTranscript[] rpPenTranscript, [In] SPenMain[] rpPenMain, [In] SAccCalc[] rpAccCalc, [In] SAccAdjTAxItc[] rpAccAdjtaxitc,
			[In] SModuleL[] rpRunMod, [In] SRunMethod[] rpNmRec, [In] SInterestTable[] rpIntTbls, [In] SRunSet[] rpRunSet, [In] SPDecRate[] rpDecRate,
			[In] STranCodeINCalc[] rpTranCodes, [In] int DebugOptions, [In, Out] ref IntPtr rpResultText
		);
	}
}
