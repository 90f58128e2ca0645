/*
 * Converts the native call's output into a response by reading it as a BSTR string and extracting
 * twelve named CSV tables from that one text. The wrapper calls this before it frees the BSTR.
 */
using PICalcService.Core.Responses;
using PICalcService.Core.Entities.Dll;
using System.Runtime.InteropServices;

namespace PICalcService.QUAMERAGetData
{
    public class ParserQUAMERAGetData : IParserQUAMERAGetData
    {
        public ResponseQUAMERAGetData ParserCSV(nint tables)
        {
            // PtrToStringBSTR copies the native string into a managed one, so text stays valid
            // after the caller frees the pointer.
            string text = Marshal.PtrToStringBSTR(tables);

            // Each table is located in the same combined text by its file name, and each response
            // field maps to exactly one of these names.
            return new ResponseQUAMERAGetData
            {
                Abstracts = CSVParser<AbstractDll>.ParseTable(text, "abstract.csv", true),
                Liabilities = CSVParser<LiabilityDll>.ParseTable(text, "liability.csv", true),
                MFStats = CSVParser<MFStatDll>.ParseTable(text, "mfstat.csv", true),
                Modules = CSVParser<ModuleDll>.ParseTable(text, "module.csv", true),
                ModVals = CSVParser<ModValDll>.ParseTable(text, "modval.csv", true),
                Notices = CSVParser<NoticeDll>.ParseTable(text, "notice.csv", true),
                RetAbstracts = CSVParser<RetAbstractDll>.ParseTable(text, "ret11abstr.csv", true),
                StateReds = CSVParser<StateRedDll>.ParseTable(text, "statered.csv", true),
                Statuses = CSVParser<StatusDll>.ParseTable(text, "status.csv", true),
                TinVals = CSVParser<TinValDll>.ParseTable(text, "tinval.csv", true),
                Trans = CSVParser<TranDll>.ParseTable(text, "tr000000.csv", true),
                TranVals = CSVParser<TranValDll>.ParseTable(text, "tranval.csv", true)
            };
        }
    }
}
