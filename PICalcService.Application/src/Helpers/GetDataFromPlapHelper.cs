/*
 * Returns a canned response read from a file under the PlapPath setting, named by the request with
 * "MFUIRN A " removed; a missing file gives an empty string.
 */
using System;
using System.Configuration;
using System.IO;
using PICalcService.Core.Exceptions;

namespace PICalcService.Application.Helpers
{
	public static class GetDataFromPlapHelper
	{
		public static string GetData(string request)
		{
			try
			{
				string fileName;

				#region[ Process ]

				string plapPath = ConfigurationManager.AppSettings["PlapPath"];
				fileName = request.Replace("MFUIRN A ", "").Trim();

				var filePath = Path.Combine(plapPath, fileName);

				if (!File.Exists(filePath))
				{
					return string.Empty;
				}

				using (StreamReader sr = new StreamReader(filePath))
				{
					return sr.ReadToEnd();
				}
				#endregion[ Process ]
			}
			catch (Exception ex)
			{
				// Any failure, including an absent PlapPath setting, is rethrown carrying only the
				// message.
				throw new ProcessModuleException(ex.Message);
			}
		}
	}
}
