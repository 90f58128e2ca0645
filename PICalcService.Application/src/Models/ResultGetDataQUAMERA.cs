/*
 * Groups twelve sequences, one per Dll entity type, so they travel as one object; every property
 * is settable and stays null until assigned.
 */
namespace PICalcService.Application.Models
{
	using System.Collections.Generic;
	using PICalcService.Core.Entities.Dll;

	public class ResultGetDataQUAMERA
	{
		public IEnumerable<AbstractDll> Abstracts { get; set; }
		public IEnumerable<LiabilityDll> Liabilities { get; set; }
		public IEnumerable<MFStatDll> MFStats { get; set; }
		public IEnumerable<ModuleDll> Modules { get; set; }
		public IEnumerable<ModValDll> ModVals { get; set; }
		public IEnumerable<NoticeDll> Notices { get; set; }
		public IEnumerable<RetAbstractDll> RetAbstracts { get; set; }
		public IEnumerable<StateRedDll> StateReds { get; set; }
		public IEnumerable<StatusDll> Statuses { get; set; }
		public IEnumerable<TinValDll> TinVals { get; set; }
		public IEnumerable<TranDll> Trans { get; set; }
		public IEnumerable<TranValDll> TranVals { get; set; }
	}
}
