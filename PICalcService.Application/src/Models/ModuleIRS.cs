/*
 * Carries one module's identifiers, period and IMF/BMF type with its four prebuilt requests;
 * ProcessModuleIRSService sends the entity request only when its caller reports no successful
 * entity call yet.
 */
namespace PICalcService.Application.Models
{
	using PICalcService.Core.Enums;
	using PICalcService.Core.Entities;
	
	public class ModuleIRS
	{
		#region [ Public Properties ]

		public string TaxId { get; set; }
		public string Tin { get; set; }
		public TaxType TaxType { get; set; }
		public int TaxYear { get; set; }
		public int TaxMonth { get; set; }
		public ImfBmfType ImfBmf { get; set; }
		public string IDRSEntityString { get; set; }
		public string IDRSString { get; set; }
		public string CFOLEntityString { get; set; }
		public string CFOLString { get; set; }

		#endregion [ Public Properties ]
	}
}
