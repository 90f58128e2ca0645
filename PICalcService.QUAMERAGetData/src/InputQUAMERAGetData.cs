/*
 * Holds one set of twenty typed record arrays that the wrapper passes, property by property, to
 * the native call as either the current or the new input. The constructor gives every array
 * exactly one default-valued element, so a freshly built instance has no null property.
 */
using PICalcService.Core.Structs;

namespace PICalcService.QUAMERAGetData
{
    /// <summary>
    /// The wrapper's current and new arguments both use this type, so the two sets share the same
    /// twenty slots, in the same order as the native signature.
    /// </summary>
    public class InputQUAMERAGetData
    {
        public SModule[] Module { get; set; }
        public STran[] Tran { get; set; }
        public SModVal[] ModVal { get; set; }
        public STranVal[] TranVal { get; set; }
        public SStatus[] Status { get; set; }
        public SNotice[] Notice { get; set; }
        public SMfstat[] Mfstat { get; set; }
        public SAbstract[] Abstract { get; set; }
        public SLiability[] Liability { get; set; }
        public SRetAbstr[] RetAbstr { get; set; }
        public Statered[] Statered { get; set; }
        public STinVal[] TinVal { get; set; }
        public STranProc[] TranProc { get; set; }
        public STaxType[] TaxType { get; set; }
        public STranCanc[] TranCanc { get; set; }
        public STranCode[] TranCode { get; set; }
        public SCycle[] Cycle { get; set; }
        public SEstCorpCalc[] EstCorpCalc { get; set; }
        public SEstCorpOther[] EstCorpOther { get; set; }
        public SPenMain[] PenMain { get; set; }

        /// <summary>
        /// Each new T[1] holds a single element with T's default value, so a caller that fills only
        /// some tables still passes a non-null one-element array for each of the others.
        /// </summary>
        public InputQUAMERAGetData()
        {
            Module = new SModule[1];
            Tran = new STran[1];
            ModVal = new SModVal[1];
            TranVal = new STranVal[1];
            Status = new SStatus[1];
            Notice = new SNotice[1];
            Mfstat = new SMfstat[1];
            Abstract = new SAbstract[1];
            Liability = new SLiability[1];
            RetAbstr = new SRetAbstr[1];
            Statered = new Statered[1];
            TinVal = new STinVal[1];
            TranProc = new STranProc[1];
            TaxType = new STaxType[1];
            TranCanc = new STranCanc[1];
            TranCode = new STranCode[1];
            Cycle = new SCycle[1];
            EstCorpCalc = new SEstCorpCalc[1];
            EstCorpOther = new SEstCorpOther[1];
            PenMain = new SPenMain[1];
        }
    }
}
