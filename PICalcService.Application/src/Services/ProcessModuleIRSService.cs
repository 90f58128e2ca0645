namespace PICalcService.Application.Services
{
	using System;
	using System.Text;
	using global::PICalcService.Core.Enums;
	using global::PICalcService.Core.Entities;
	using global::PICalcService.Application.Models;
	using global::PICalcService.Core.Exceptions;
	using global::PICalcService.Application.Helpers;
	using global::PICalcService.Application.Services.Interfaces;
	
	/// <summary>
	/// Runs the entity query (when still needed) and then the tax account query, falling back to
	/// the CFOL request when the IDRS answer is not a plain success. One instance accumulates data
	/// across calls, so reusing it appends to earlier results.
	/// </summary>
	public class ProcessModuleIRSService : IProcessModuleIRSService
	{
		#region [ Private Properties ]

		private bool _isEntityCalledSuccessfully;
		private readonly StringBuilder _idrsData = new StringBuilder();
		private readonly StringBuilder _cfolData = new StringBuilder();

		#endregion [ Private Properties ]

		#region [ Public Methods ]

		/// <summary>
		/// Processes the module and returns the status, IRS data, and CFOL data.
		/// </summary>
		/// <param name="module">The module to process.</param>
		/// <param name="server">The server for processing.</param>
		/// <param name="isEntityCalledSuccessfully">Indicates if the entity call was successful.</param>
		/// <param name="seid">The SEID.</param>
		/// <returns>A tuple containing the status, IRS data, and CFOL data.</returns>
		public (bool isEntityCalledSuccessfully, string idrsData, string cfolData) Process(ModuleIRS module, Server server, bool isEntityCalledSuccessfully, string seid)
		{
			#region[ Declarations ]
			
			bool status;
			string data;
			_isEntityCalledSuccessfully = isEntityCalledSuccessfully;

			#endregion[ Declarations ]

			#region[ Process ]

			// The entity query is skipped when a previous module already fetched it, so entity
			// data is appended at most once per successful run.
			if (!isEntityCalledSuccessfully)
			{
				(bool entityStatus, string entityData) = CallData(module.IDRSEntityString, module.Tin, server, seid);
				if (!VerifyDataResponse(entityStatus, entityData, module, TypeCallIRS.Entity, server, seid))
				{
					throw new ProcessModuleException("Error verifying entity data: " + GetMFUIRNErrorEndSubstring(entityData));
				}
			}

			(status, data) = CallData(module.IDRSString, module.Tin, server, seid);
			// Tax account data must verify, or the whole module fails even if entity data was
			// already gathered.
			if (!VerifyDataResponse(status, data, module, TypeCallIRS.TaxModule, server, seid))
			{
				throw new ProcessModuleException("Error verifying tax module data: " + GetMFUIRNErrorEndSubstring(data));
			}

			#endregion[ Process ]

			#region[ Return ]
			
			// The returned flag may differ from the argument: MarkEntityDone sets it from the
			// entity response codes.
			return (_isEntityCalledSuccessfully, _idrsData.ToString(), _cfolData.ToString());
			
			#endregion[ Return ]
		}

		#endregion [ Public Methods ]

		#region [ Private Methods ]
		
		/// <summary>
		/// Calls the IRS service and returns the status and data.
		/// </summary>
		/// <param name="request">The IDRS or CFOL request.</param>
		/// <param name="tin">The TIN.</param>
		/// <param name="server">The server for the call.</param>
		/// <param name="seid">The SEID.</param>
		/// <returns>A tuple containing the status and data.</returns>
		private (bool status, string data) CallData(string request, string tin, Server server, string seid)
		{
			// UsePlap switches to local files keyed by the request string, so test runs need no
			// gateway or token.
			// No answer counts as an empty one.
			string dataResponse = (ConfigurationHelper.GetUsePlap() ? GetDataFromPlapHelper.GetData(request) : EclasClientHelper.GetResponse(request, tin, server, seid)) ?? string.Empty;

			// The first element is true when the response is empty or does not start with 'M'.
			// VerifyDataResponse proceeds only when it is true.
			return (dataResponse.Length == 0 || MFUIRNError(dataResponse), dataResponse);
		}

		/// <summary>
		/// Checks if the MFUIRN error exists in the data response.
		/// </summary>
		/// <param name="dataResponse">The data response.</param>
		/// <returns>True if the MFUIRN error exists; false otherwise.</returns>
		private bool MFUIRNError(string dataResponse)
		{
			// Callers guarantee a non-empty string here; an empty one would throw
			// IndexOutOfRangeException.
			return dataResponse[0] != 'M';
		}

		/// <summary>
		/// Gets the error message substring from MFUIRN.
		/// </summary>
		/// <param name="data">The data containing the error message.</param>
		/// <returns>The error message substring.</returns>
		private string GetMFUIRNErrorEndSubstring(string data)
		{
			// Scans backwards for the last run of five spaces and returns the text after it. With
			// no such run, or data shorter than five characters, the whole string is returned.
			for (int i = data.Length - 5; i >= 0; i--)
			{
				if (data.Substring(i, 5) == "     ")
				{
					return data.Substring(i + 5);
				}
			}
			return data;
		}

		/// <summary>
		/// Verifies if the data is correct.
		/// </summary>
		/// <param name="status">Indicates if the operation is <see langword="true" /> for success, <see langword="false" /> otherwise.</param>
		/// <param name="data">The IDRS data.</param>
		/// <param name="module">The module.</param>
		/// <param name="typeCallIRS">The type of the call.</param>
		/// <param name="server">The server for the call.</param>
		/// <param name="seid">The SEID.</param>
		/// <returns>True if the data is correct; false otherwise.</returns>
		private bool VerifyDataResponse(bool status, string data, ModuleIRS module, TypeCallIRS typeCallIRS, Server server, string seid)
		{
			if (!status)
			{
				return false;
			}

			// Codes 0, 40 and 44 continue; any other code fails the call.
			int idrsRespCode = CheckIdrsRespCode(data, typeCallIRS);

			switch (idrsRespCode)
			{
				case 0:
				case 40:
				case 44:
					if (typeCallIRS == TypeCallIRS.Entity)
					{
						MarkEntityDone(idrsRespCode, data);
					}

					// Only code 0 keeps the IDRS data; 40 and 44 fall through to the CFOL query
					// for the same call type.
					if (status && idrsRespCode == 0)
					{
						_idrsData.Append(data);
						return true;
					}

					string requestCFOL = typeCallIRS == TypeCallIRS.Entity ? module.CFOLEntityString : module.CFOLString;
					(bool statusCFOL, string dataCFOL) = CallData(requestCFOL, module.Tin, server, seid);

					return VerificationDataCFOLResponse(statusCFOL, dataCFOL, typeCallIRS);
			}

			return false;
		}

		/// <summary>
		/// Checks the IDRS response code.
		/// </summary>
		/// <param name="data">The IDRS data.</param>
		/// <returns>The response code.</returns>
		private int CheckIdrsRespCode(string data, TypeCallIRS responseType)
		{
			// An empty response is treated as code 40, which sends the caller to the CFOL
			// fallback.
			if (data.Length == 0)
			{
				return 40;
			}

			if (responseType == TypeCallIRS.TaxModule)
			{
				// Characters 16 to 19 must be numeric, or Convert.ToInt32 throws FormatException.
				var mfCode = Convert.ToInt32(data.Substring(16, 4));
				if (mfCode == 80)
				{
					return 40;
				}

				if (mfCode > 80 && data.Substring(101, 15).Equals("000000000000000"))
				{
					return 40;
				}
			}

			// Characters 44 and 45 hold the response code; data shorter than 46 characters throws.
			return Convert.ToInt32(data.Substring(44, 2));
		}

		/// <summary>
		/// Marks the entity as done.
		/// </summary>
		/// <param name="respCode">The response code.</param>
		/// <param name="dataResponse">The data response.</param>
		private void MarkEntityDone(int respCode, string dataResponse)
		{
			// Code 2 or empty data leaves the flag false, so the entity query is repeated on the
			// next Process call.
			_isEntityCalledSuccessfully = respCode == 0 && dataResponse.Length > 0;
		}

		/// <summary>
		/// Verifies if the CFOL data is correct.
		/// </summary>
		/// <param name="status">Indicates if the operation is <see langword="true" /> for success, <see langword="false" /> otherwise.</param>
		/// <param name="data">The CFOL data.</param>
		/// <returns>True if the data is correct; false otherwise.</returns>
		private bool VerificationDataCFOLResponse(bool status, string data, TypeCallIRS typeCallIRS)
		{
			if (!status)
			{
				return false;
			}

			int scapErrorCode = CheckScapErrorCode(data);

			switch (scapErrorCode)
			{
				case 0:
				case 2:
					if (typeCallIRS == TypeCallIRS.Entity)
					{
						MarkEntityDone(scapErrorCode, data);
					}

					// Code 2 counts as verified but adds no CFOL data.
					if (status && scapErrorCode == 0)
					{
						_cfolData.Append(data);
					}
					return true;
			}

			return false;
		}

		/// <summary>
		/// Checks the SCAP error code.
		/// </summary>
		/// <param name="data">The CFOL data.</param>
		/// <returns>The error code.</returns>
		private int CheckScapErrorCode(string data)
		{
			if (data.Length == 0)
			{
				return 2;
			}

			// Characters 40 and 41 hold the SCAP error code; shorter data throws.
			return Convert.ToInt32(data.Substring(40, 2));
		}
		
		#endregion [ Private Methods ]
	}
}
