using PICalcService.Core.Responses;
using PICalcService.Core.Entities.Dll;
using System.Runtime.InteropServices;

namespace PICalcService.QUAMERAGetData
{
    /// <summary>
    /// Turns the single BSTR returned by the native library into typed tables, one per named CSV
    /// section.
    /// </summary>
    public class ParserQUAMERAGetData : IParserQUAMERAGetData
    {
        public ResponseQUAMERAGetData ParserCSV(nint tables)
        {
            // The BSTR is only read here; freeing it is left to the caller, which does so after
            // this method returns.
            string temp_table = Marshal.PtrToStringBSTR(tables);

            // Each table is found by its file name inside the same string; the names must match
            // what the library writes.
            return new ResponseQUAMERAGetData
            {
                Abstracts = CSVParser<AbstractDll>.ParseTable(temp_table, "abstract.csv", true),
                Liabilities = CSVParser<LiabilityDll>.ParseTable(temp_table, "liability.csv", true),
                MFStats = CSVParser<MFStatDll>.ParseTable(temp_table, "mfstat.csv", true),
                Modules = CSVParser<ModuleDll>.ParseTable(temp_table, "module.csv", true),
                ModVals = CSVParser<ModValDll>.ParseTable(temp_table, "modval.csv", true),
                Notices = CSVParser<NoticeDll>.ParseTable(temp_table, "notice.csv", true),
                RetAbstracts = CSVParser<RetAbstractDll>.ParseTable(temp_table, "ret11abstr.csv", true),
                StateReds = CSVParser<StateRedDll>.ParseTable(temp_table, "statered.csv", true),
                Statuses = CSVParser<StatusDll>.ParseTable(temp_table, "status.csv", true),
                TinVals = CSVParser<TinValDll>.ParseTable(temp_table, "tinval.csv", true),
                Trans = CSVParser<TranDll>.ParseTable(temp_table, "tr000000.csv", true),
                TranVals = CSVParser<TranValDll>.ParseTable(temp_table, "tranval.csv", true)
            };
        }
    }
}
