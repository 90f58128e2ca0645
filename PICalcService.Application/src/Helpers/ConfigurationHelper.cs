namespace PICalcService.Application.Helpers
{
	using System;
	using System.Configuration;
	
	public static class ConfigurationHelper
	{
		#region [ Public Methods ]

		/// <summary>
		/// Gets the service center from app settings.
		/// </summary>
		/// <returns>The service center.</returns>
		public static string GetServiceCenter()
		{
			return ConfigurationManager.AppSettings["ServiceCenter"];
		}

		/// <summary>
		/// Gets the use PLAP from app settings.
		/// </summary>
		/// <returns>The use PLAP value.</returns>
		public static bool GetUsePlap()
		{
			// A missing setting yields false; a non-boolean value throws FormatException.
			return Convert.ToBoolean(ConfigurationManager.AppSettings["UsePlap"]);
		}

		/// <summary>
		/// Gets the authentication system from app settings.
		/// </summary>
		/// <returns>The authentication system.</returns>
		public static string GetAuthenticationSystem()
		{
			return ConfigurationManager.AppSettings["AuthenticationSystemTxt"];
		}

		/// <summary>
		/// Gets the IsLogActive from app settings.
		/// </summary>
		/// <returns>The IsLogActive value.</returns>
		public static bool GetIsLogActive()
		{
			// Read once in EclasClientHelper's static initializer, so changes need a restart.
			return Convert.ToBoolean(ConfigurationManager.AppSettings["IsLogActive"]);
		}
		#endregion [ Public Methods ]
	}
}
