namespace PICalcService.Application.Helpers
{
	using System;
	using System.Net.Http;
	using PICalcService.Core.Entities;
	using EclasClient.Model;
	using EclasClient.Services;
	using EclasClient.Model.Clas;
	using EclasClient.Model.Payload;
	using NLog;

	public static class EclasClientHelper
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Cached at type load; config edits have no effect until restart.
		/// </summary>
		private static bool IsLogActive = ConfigurationHelper.GetIsLogActive();

		#region [ Public Methods ]

		/// <summary>
		/// Sends a request to the Clas service and returns the raw string response.
		/// </summary>
		/// <param name="request">The request to be sent to the Clas service.</param>
		/// <param name="tin">The Tax Identification Number.</param>
		/// <param name="server">The server details including endpoints and credentials.</param>
		/// <param name="seid">The Service Evaluation ID.</param>
		/// <returns>The raw string response from the Clas service.</returns>
		public static string GetResponse(string request, string tin, Server server, string seid)
		{
			ClasResponseType response = null;

			try
			{
				Guid guidValue = Guid.NewGuid();

				var rawStringRequest = new ClasRequestType<RawStringPayloadType> 
				{
					HttpHeaders = new HttpHeadersType(),
					Header = new ClasHeaderType(),
					Payload = new RawStringPayloadType()
				};

				rawStringRequest.Header.Seid = seid;
				rawStringRequest.Header.CallingSystemId = ConfigurationHelper.GetAuthenticationSystem();
				rawStringRequest.Header.Tin = tin;
				rawStringRequest.Header.CorrelationId = "corId";
				rawStringRequest.Header.RequestId = guidValue.ToString();
				rawStringRequest.Header.ServiceCenter = ConfigurationHelper.GetServiceCenter();
				// The same GUID is used for RequestId and the bus correlation header, so one call
				// can be traced across both.
				rawStringRequest.HttpHeaders.Add("enterpriseBusCorrelationId", guidValue.ToString());

				rawStringRequest.Payload.RawRequestString = request.Trim();

				using (var httpClient = new HttpClient())
				{

					var rawStringService = new RawStringService(httpClient)
					{
						BaseUrl = server.RawStringEndpoint
					};

					if (IsLogActive)
						logger.Info("rawStringRequest: {@rawStringRequest}", rawStringRequest);
						
					if (IsLogActive)
						logger.Info("rawStringService: {@rawStringService}", rawStringService);
					
					if (IsLogActive)
						logger.Info("server: {server}", server.Name);
					
					// A new token is requested on every call, using the scope from the raw string
					// service.
					var token = GetAccessToken(rawStringService.Scope, server);

					if (IsLogActive)
						logger.Info("token acquired: {tokenAcquired}", !string.IsNullOrEmpty(token));
					
					rawStringService.BearerToken = token;
					// Blocks on the async call with .Result; failures arrive wrapped in
					// AggregateException.
					response = rawStringService.SendAsync(rawStringRequest).Result;

					if (IsLogActive)
						logger.Info("responseEclas: {@responseEclas}", response);
					
					// Only the first record's raw string is returned; an empty record list throws
					// and is reported with the response text.
					return response.RecordMap.RawStringResponseRecord[0].RawString;
				}
			}
			catch (Exception ex)
			{
				if (IsLogActive)
					logger.Error("There was an error in GetResponse: {@objEx}", ex);

				// A response that arrived but could not be read is reported by its text instead of
				// the original exception.
				if (response != null)
					throw new Exception($"Error from Eclas: {response.ToString()}");

				// Rethrowing with "throw ex" resets the stack trace.
				throw ex;
			}
		}

		#endregion [ Public Methods ]

		#region [ Private Methods ]

		/// <summary>
		/// Acquires an access token for the specified scope and server.
		/// </summary>
		/// <param name="scope">The scope for which the token is requested.</param>
		/// <param name="server">The server details including endpoints and credentials.</param>
		/// <returns>The access token.</returns>
		private static string GetAccessToken(string scope, Server server)
		{
			try
			{
				using (var httpClient = new HttpClient())
				{
					var accessTokenService = new AccessTokenService(httpClient) 
					{ 
						BaseUrl = server.AccessTokenEndpoint,
						Credential = new CredentialType
						{
							ClientId = server.ClientId,
							ClientSecret = server.ClientSecret
						},
						Scope = scope
					};

					if (IsLogActive)
						logger.Info("accessTokenService: {baseUrl}", accessTokenService.BaseUrl);
					
					var accessTokenResponse = accessTokenService.GetAccessTokenAsync().Result;

					if (IsLogActive)
						logger.Info("accessTokenServiceResult: {hasAccessToken}", !string.IsNullOrEmpty(accessTokenResponse?.AccessToken));
					
					return accessTokenResponse.AccessToken;
				}
			}
			catch (Exception ex)
			{
				if (IsLogActive)
					logger.Error("There was an error in GetAccessToken: {@objEx}", ex);

				throw ex;
			}
		}

		#endregion [ Private Methods ]
	}
}
