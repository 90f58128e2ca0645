/*
 * Reads the native calculation's result, a BSTR holding several named CSV tables, and builds a
 * ResponseINCalc from it. Each table is looked up by its file name, and a table whose marker is
 * absent gives an empty list without being parsed. The tables that are present are parsed by
 * CSVParser, into a row type where the response has one and into object otherwise.
 */
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Responses;
using PICalcService.QUAMERAGetData;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PICalcService.INCalc
{
    /// <summary>
    /// Turns the interest calculation's text output into a response, one list per result table,
    /// with an empty list for any table the output does not name.
    /// </summary>
    public class ParserINCalc : IParserINCalc
    {
        /// <summary>
        /// The pointer is only read here; WrapperINCalc keeps ownership and frees the string after
        /// this returns.
        /// </summary>
        public ResponseINCalc ParserCSV(nint tables)
        {
            var text = Marshal.PtrToStringBSTR(tables);

            return new ResponseINCalc
            {
                TranSumOut = Table<TranSumDll>(text, "transum.csv"),
                TranSum9Out = Table<object>(text, "transum9.csv"),
                TranSum10Out = Table<object>(text, "transum10.csv"),
                QSumOut = Table<QSumDll>(text, "qsum.csv"),
                SumTestOut = Table<object>(text, "sumtest.csv"),
                ModInfoOut = Table<ModInfoDll>(text, "modinfo.csv"),
                Moves9Out = Table<object>(text, "moves9.csv"),
                Moves10Out = Table<object>(text, "moves10.csv"),
                PositionsOut = Table<object>(text, "positions.csv"),
                Positions5Out = Table<object>(text, "positions5.csv"),
                Positions9Out = Table<object>(text, "positions9.csv"),
                TRFactOut = Table<object>(text, "trfact.csv"),
                TRFact10Out = Table<object>(text, "trfact10.csv"),
                TranDataOut = Table<object>(text, "trandata.csv"),
                TranData9Out = Table<object>(text, "trandata9.csv"),
                TranData10Out = Table<object>(text, "trandata10.csv"),
                TranResOut = Table<TranResDll>(text, "tranres.csv"),
                TranRes2Out = Table<object>(text, "tranres2.csv"),
                TranRes9Out = Table<object>(text, "tranres9.csv"),
                TranRes10Out = Table<object>(text, "tranres10.csv"),
                TranFactOut = Table<object>(text, "tranfact.csv"),
                TranFact10Out = Table<object>(text, "tranfact10.csv"),
                TranTest9Out = Table<object>(text, "trantest9.csv"),
                TranTest10Out = Table<object>(text, "trantest10.csv"),
                NettingBenefitOut = Table<object>(text, "nettingbenefit.csv"),
                TranTestOut = Table<TranTestDll>(text, "trantest.csv"),
            };
        }

        private static IEnumerable<T> Table<T>(string text, string name) where T : class, new()
        {
            // A table counts as present only when "@|~" followed by its full name occurs in the
            // text, for example "@|~qsum.csv". Because the ".csv" suffix is part of the search,
            // "@|~transum.csv" does not match inside "@|~transum9.csv".
            return text.Contains("@|~" + name) ? CSVParser<T>.ParseTable(text, name, true) : new List<T>();
        }
    }
}
