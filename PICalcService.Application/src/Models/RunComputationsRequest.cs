/*
 * Holds the plain parameters of one computation run; unset numbers stay zero and RunToDate stays
 * DateTime.MinValue.
 */
using System;

namespace PICalcService.Application.Models
{
	public class RunComputationsRequest
	{
		public int ModNo { get; set; }
		public int CalculationType { get; set; }
		public int ClientNumber { get; set; }
		public int RunMethodId { get; set; }
		public DateTime RunToDate { get; set; }
		public int JurisdictionCd { get; set; }
	}
}
