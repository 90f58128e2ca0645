namespace PICalcService.Application.Models
{
	/// <summary>
	/// Represents the result of an operation.
	/// </summary>
	public class Result
	{
		#region [ Public Properties ]

		/// <summary>
		/// Gets or sets a value indicating whether the operation was successful.
		/// </summary>
		public bool Success { get; set; }
		/// <summary>
		/// Gets or sets the message associated with the result.
		/// </summary>
		public string Message { get; set; }

		#endregion [ Public Properties ]
	}
}
