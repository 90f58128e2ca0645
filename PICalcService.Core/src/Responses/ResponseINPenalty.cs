/*
 * Holds the output sets of a penalty calculation. Six properties use concrete Dll row types (fraud
 * accuracy, FTFa1, FTPa2, FTPa3, results and EstPayInd). The rest are IEnumerable of object, so
 * their row shape is known only at runtime.
 */
using System.Collections.Generic;
using PICalcService.Core.Entities.Dll;

namespace PICalcService.Core.Responses
{
    public class ResponseINPenalty
    {
        public IEnumerable<FraudAccuracyDll> FraudAccuracy { get; set; }

        public IEnumerable<object> FtdApply { get; set; }

        public IEnumerable<object> FtdCredits { get; set; }

        public IEnumerable<object> FtdMain { get; set; }

        public IEnumerable<FTFa1Dll> FTFa1 { get; set; }

        public IEnumerable<FTPa2Dll> FTPa2 { get; set; }

        public IEnumerable<FTPa3Dll> FTPa3 { get; set; }

        /// <summary>
        /// EstPay is object-typed, while EstPayInd further down carries EstIndPayDll rows.
        /// </summary>
        public IEnumerable<object> EstPay { get; set; }
        public IEnumerable<PenaltyResultDll> Results { get; set; }

        public IEnumerable<object> TranData { get; set; }

        public IEnumerable<object> TranRes { get; set; }

        public IEnumerable<object> TranTest { get; set; }

        public IEnumerable<EstIndPayDll> EstPayInd { get; set; }

        public IEnumerable<object> CeParams { get; set; }

        public IEnumerable<object> CeGridOut { get; set; }

    }
}
