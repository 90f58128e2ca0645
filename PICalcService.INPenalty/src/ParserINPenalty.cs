/*
 * Turns a native string of CSV tables into a ResponseINPenalty. ParserCSV copies the BSTR behind
 * the pointer into a managed string. For each of fifteen known file names, it parses that table
 * with CSVParser when the name appears anywhere in the text and uses an empty list when it does
 * not. Some tables parse into typed records, and the rest into plain objects.
 */
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Responses;
using PICalcService.QUAMERAGetData;

using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PICalcService.INPenalty
{
    public class ParserINPenalty : IParserINPenalty
    {
        /// <summary>
        /// The pointer must reference a BSTR; PtrToStringBSTR throws ArgumentNullException for a
        /// zero pointer. This method copies the text without freeing the native string, which stays
        /// with the caller.
        /// </summary>
        public ResponseINPenalty ParserCSV(nint tables)
        {
            var tablesResult = Marshal.PtrToStringBSTR(tables);

            // The name check is a plain substring test, so a table is parsed whenever its file
            // name occurs anywhere in the text. When no name matches, every property is an empty
            // list rather than null.
            var response = new ResponseINPenalty()
            {
                FraudAccuracy = tablesResult.Contains("frdacc.csv") ? CSVParser<FraudAccuracyDll>.ParseTable(tablesResult, "frdacc.csv", true) : new List<FraudAccuracyDll>(),
                FtdApply = tablesResult.Contains("ftd_apply.csv") ? CSVParser<object>.ParseTable(tablesResult, "ftd_apply.csv", true) : new List<object>(),
                FtdCredits = tablesResult.Contains("ftd_credits.csv") ? CSVParser<object>.ParseTable(tablesResult, "ftd_credits.csv", true) : new List<object>(),
                FtdMain = tablesResult.Contains("ftd_main.csv") ? CSVParser<object>.ParseTable(tablesResult, "ftd_main.csv", true) : new List<object>(),
                FTFa1 = tablesResult.Contains("ftf_a1.csv") ? CSVParser<FTFa1Dll>.ParseTable(tablesResult, "ftf_a1.csv", true) : new List<FTFa1Dll>(),
                FTPa2 = tablesResult.Contains("ftp_a2.csv") ? CSVParser<FTPa2Dll>.ParseTable(tablesResult, "ftp_a2.csv", true) : new List<FTPa2Dll>(),
                FTPa3 = tablesResult.Contains("ftp_a3.csv") ? CSVParser<FTPa3Dll>.ParseTable(tablesResult, "ftp_a3.csv", true) : new List<FTPa3Dll>(),
                EstPay = tablesResult.Contains("estpay.csv") ? CSVParser<object>.ParseTable(tablesResult, "estpay.csv", true) : new List<object>(),
                Results = tablesResult.Contains("pen_res.csv") ? CSVParser<PenaltyResultDll>.ParseTable(tablesResult, "pen_res.csv", true) : new List<PenaltyResultDll>(),
                TranData = tablesResult.Contains("pen_trandata.csv") ? CSVParser<object>.ParseTable(tablesResult, "pen_trandata.csv", true) : new List<object>(),
                TranRes = tablesResult.Contains("pen_tranres.csv") ? CSVParser<object>.ParseTable(tablesResult, "pen_tranres.csv", true) : new List<object>(),
                TranTest = tablesResult.Contains("pen_trantest.csv") ? CSVParser<object>.ParseTable(tablesResult, "pen_trantest.csv", true) : new List<object>(),
                EstPayInd = tablesResult.Contains("estpayind.csv") ? CSVParser<EstIndPayDll>.ParseTable(tablesResult, "estpayind.csv", true) : new List<EstIndPayDll>(),
                CeParams = tablesResult.Contains("ceparams.csv") ? CSVParser<object>.ParseTable(tablesResult, "ceparams.csv", true) : new List<object>(),
                CeGridOut = tablesResult.Contains("cegridout.csv") ? CSVParser<object>.ParseTable(tablesResult, "cegridout.csv", true) : new List<object>(),
            };

            return response;
        }
    }
}
