/*
 * Holds the output sets returned by one calculation run, one property per output table. Only five
 * properties have concrete element types (TranSumDll, QSumDll, ModInfoDll, TranResDll,
 * TranTestDll). The rest are IEnumerable of object, so the compiler checks nothing about their
 * rows. There are no JsonProperty attributes, so when serialised, each set appears under its C#
 * property name.
 */
using System.Collections.Generic;
using PICalcService.Core.Entities.Dll;

namespace PICalcService.Core.Responses
{
    public class ResponseINCalc
    {
        public IEnumerable<TranSumDll> TranSumOut { get; set; }
        /// <summary>
        /// Object-typed sets like this one must be cast or inspected at runtime by whoever reads
        /// them, and a wrong cast fails only at that point.
        /// </summary>
        public IEnumerable<object> TranSum9Out { get; set; }
        public IEnumerable<object> TranSum10Out { get; set; }

        public IEnumerable<QSumDll> QSumOut { get; set; }
        public IEnumerable<object> SumTestOut { get; set; }
        public IEnumerable<ModInfoDll> ModInfoOut { get; set; }

        public IEnumerable<object> Moves9Out { get; set; }
        public IEnumerable<object> Moves10Out { get; set; }
        public IEnumerable<object> PositionsOut { get; set; }
        public IEnumerable<object> Positions5Out { get; set; }
        public IEnumerable<object> Positions9Out { get; set; }
        public IEnumerable<object> TRFactOut { get; set; }
        public IEnumerable<object> TRFact10Out { get; set; }
        public IEnumerable<object> TranDataOut { get; set; }
        public IEnumerable<object> TranData9Out { get; set; }
        public IEnumerable<object> TranData10Out { get; set; }
        public IEnumerable<TranResDll> TranResOut { get; set; }
        public IEnumerable<object> TranRes2Out { get; set; }
        public IEnumerable<object> TranRes9Out { get; set; }
        public IEnumerable<object> TranRes10Out { get; set; }
        public IEnumerable<object> TranFactOut { get; set; }
        public IEnumerable<object> TranFact10Out { get; set; }
        public IEnumerable<object> TranTest9Out { get; set; }
        public IEnumerable<object> TranTest10Out { get; set; }

        /// <summary>
        /// NettingBenefitOut is object-typed like most of the sets, with no numbered variants
        /// beside it.
        /// </summary>
        public IEnumerable<object> NettingBenefitOut { get; set; }

        /// <summary>
        /// The fifth strongly typed set, listed apart from the other Tran sets.
        /// </summary>
        public IEnumerable<TranTestDll> TranTestOut { get; set; }
    }
}
