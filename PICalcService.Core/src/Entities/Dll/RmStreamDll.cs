/*
 * Record classes whose properties are mostly tagged with MapFromDll, which pairs a property with a
 * name string and, on some, extra arguments whose meaning lies in the attribute's own code. The
 * tag string often differs from the property name (AbstNum from "AbstNo", CopyNo from "IntNo",
 * CarryBack from "ReduceGATT"), so renaming a property leaves its tag unchanged. Every class
 * except TinValDll has a ModNo tagged "ModNo". Int and double properties start at zero; string
 * properties have no initializer and start null.
 */
using PICalcService.Core.Attributes;

namespace PICalcService.Core.Entities.Dll
{
    /// <summary>
    /// Counter is tagged "AbstCounter" here, while the other Counter properties are tagged
    /// "MFStatCdCounter", "NotCdCounter", "TxnCounter" or "StatCdCounter". One C# name therefore
    /// stands for differently named sources.
    /// </summary>
    public class AbstractDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("AbstNo")]
        public string AbstNum { get; set; }

        [MapFromDll("AbstAmt")]
        public double AbstAmt { get; set; } = 0.00;

        [MapFromDll("AbstCounter")]
        public int Counter { get; set; } = 0;
    }

    public class LiabilityDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("LiabCnt")]
        public int LiabCnt { get; set; } = 0;

        /// <summary>
        /// Every property flagged asciiDates: true in this file is an int, so these dates are held
        /// as integers rather than DateTime.
        /// </summary>
        [MapFromDll("LiabDt", asciiDates: true)]
        public int LiabDt { get; set; } = 0;

        [MapFromDll("LiabAmt")]
        public double LiabAmt { get; set; } = 0.00;
    }

    /// <summary>
    /// The code, cycle, date and amount fields match StatusDll's one for one (MFStCd with StatCd,
    /// and so on). This class adds an extension date, a selection code and three strings that start
    /// null.
    /// </summary>
    public class MFStatDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("MFStatCd")]
        public int MFStCd { get; set; } = 0;

        [MapFromDll("MFStatCyc")]
        public int MFStCyc { get; set; } = 0;

        [MapFromDll("MFStatDt", asciiDates: true)]
        public int MFStDt { get; set; } = 0;

        [MapFromDll("MFStatAmt")]
        public double MFStAmt { get; set; } = 0.00;

        [MapFromDll("MFStatInd")]
        public string MFSTInd { get; set; }

        [MapFromDll("MFSelCd")]
        public int MFSelCd { get; set; } = 0;

        [MapFromDll("MFStatAoCd")]
        public string MFStaCd { get; set; }

        [MapFromDll("MFExtDt", asciiDates: true)]
        public int MFExtDt { get; set; } = 0;

        [MapFromDll("MFStatCdCounter")]
        public int Counter { get; set; } = 0;

        [MapFromDll("MFOther")]
        public string MFOther { get; set; }
    }

    public class ModuleDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("IdNo")]
        public string IdNo { get; set; }

        [MapFromDll("TaxType")]
        public int TaxType { get; set; } = 0;

        [MapFromDll("TaxYear")]
        public int TaxYear { get; set; } = 0;

        [MapFromDll("TaxMonth")]
        public int TaxMonth { get; set; } = 0;

        [MapFromDll("ModStatus")]
        public int ModStatus { get; set; } = 0;

        /// <summary>
        /// Every property given the positional true argument is a string: GattNon, HotInt, ViewSel,
        /// RecSource, QUAMERAAdded and UseIncl. That form never appears on an int or a double.
        /// </summary>
        [MapFromDll("GattOn", true, "T")]
        public string GattNon { get; set; }

        [MapFromDll("GattDate", asciiDates: true)]
        public int GattDate { get; set; } = 0;

        [MapFromDll("GattAmount")]
        public double GattAmt { get; set; } = 0.00;

        [MapFromDll("HotOn", true, "T")]
        public string HotInt { get; set; }

        [MapFromDll("HotDate", asciiDates: true)]
        public int HotDate { get; set; } = 0;

        [MapFromDll("HotAmount")]
        public double HotAmt { get; set; } = 0.00;

        [MapFromDll("ReturnDue")]
        public int ReturnDue { get; set; } = 0;

        [MapFromDll("Retfiled")]
        public int Retfiled { get; set; } = 0;

        [MapFromDll("NetOverDate", asciiDates: true)]
        public int DnetOver { get; set; } = 0;

        [MapFromDll("NetUnderDate", asciiDates: true)]
        public int DnetUnder { get; set; } = 0;

        /// <summary>
        /// DnetSusp, ViewStatCd, MstrclNo, ModStat2, DnetOver2, DnetUnder2 and DnetSusp2 have no
        /// MapFromDll tag, unlike DnetOver and DnetUnder. Nothing in this class ties them to a
        /// source name, and they stay 0 until assigned.
        /// </summary>
        public int DnetSusp { get; set; } = 0;

        [MapFromDll("ViewSel", true, "T")]
        public string ViewSel { get; set; }

        public int ViewStatCd { get; set; } = 0;

        public int MstrclNo { get; set; } = 0;

        public int ModStat2 { get; set; } = 0;

        public int DnetOver2 { get; set; } = 0;

        public int DnetUnder2 { get; set; } = 0;

        public int DnetSusp2 { get; set; } = 0;

        [MapFromDll("JurCd")]
        public int Juris { get; set; } = 0;

        [MapFromDll("IntNo")]
        public int CopyNo { get; set; } = 0;

        [MapFromDll("OtherDate", asciiDates: true)]
        public int OtherDate { get; set; } = 0;

        [MapFromDll("DataSrc")]
        public int DataSrc { get; set; } = 0;

        [MapFromDll("ModDesc")]
        public string ModDesc { get; set; }
    }

    /// <summary>
    /// ModValDll, TranValDll and TinValDll all have the ValCd/Value pair, with Value always a
    /// string. They differ in their key: ModNo alone, ModNo plus TxnNo, or Tin plus Year.
    /// </summary>
    public class ModValDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("ValCd")]
        public int ValCd { get; set; } = 0;

        [MapFromDll("Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// NotType, NotScCd, StdassCd, UnallCd and NonfiCd are strings that start null, while NotAoCd,
    /// NotSpCd and DckrCd are ints that start at 0. A missing value therefore looks different in
    /// each group.
    /// </summary>
    public class NoticeDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("NotType")]
        public string NotType { get; set; }

        [MapFromDll("NotAoCd")]
        public int NotAoCd { get; set; } = 0;

        [MapFromDll("NotCyc")]
        public int NotCyc { get; set; } = 0;

        [MapFromDll("NotSrcCd")]
        public string NotScCd { get; set; }

        [MapFromDll("NotAmt")]
        public double NotAmt { get; set; } = 0.00;

        [MapFromDll("NotSuppCd")]
        public int NotSpCd { get; set; } = 0;

        [MapFromDll("SecTDASelCd")]
        public string StdassCd { get; set; }

        [MapFromDll("DisChkReasCd")]
        public int DckrCd { get; set; } = 0;

        [MapFromDll("UnallowCd")]
        public string UnallCd { get; set; }

        [MapFromDll("NonfilerCd")]
        public string NonfiCd { get; set; }

        [MapFromDll("NotCdCounter")]
        public int Counter { get; set; } = 0;
    }

    /// <summary>
    /// Keyed by ModNo and TxnNo like AbstractDll, but its number is the int IrsNum, where
    /// AbstractDll holds AbstNum as a string.
    /// </summary>
    public class RetAbstractDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("IrsNo")]
        public int IrsNum { get; set; } = 0;

        [MapFromDll("NumLoc")]
        public int NumLoc { get; set; } = 0;

        [MapFromDll("IrsAmt")]
        public double IrsAmt { get; set; } = 0.00;

        [MapFromDll("TxnCounter")]
        public int Counter { get; set; } = 0;
    }

    public class StateRedDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("StateCd")]
        public string StateCd { get; set; }

        [MapFromDll("CredRedAmt")]
        public double CrsAmt { get; set; } = 0.00;

        [MapFromDll("PrimSecCd")]
        public string PrsecCod { get; set; }

        [MapFromDll("TxnCounter")]
        public int Counter { get; set; } = 0;
    }

    /// <summary>
    /// CycDel, Xtnotno and BalCycd are tagged "CycleDelay", "NextNoticeNo" and "BalCycleDelay", so
    /// a search by property name will not find those tag strings.
    /// </summary>
    public class StatusDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("StatCd")]
        public int StatCd { get; set; } = 0;

        [MapFromDll("StatCyc")]
        public int StatCyc { get; set; } = 0;

        [MapFromDll("StatDt", asciiDates: true)]
        public int StatDt { get; set; } = 0;

        [MapFromDll("StatAmt")]
        public double StatAmt { get; set; } = 0.00;

        [MapFromDll("CycleDelay")]
        public int CycDel { get; set; } = 0;

        [MapFromDll("NextNoticeNo")]
        public int Xtnotno { get; set; } = 0;

        [MapFromDll("BalCycleDelay")]
        public int BalCycd { get; set; } = 0;

        [MapFromDll("DpsCd")]
        public string DpsCd { get; set; }

        [MapFromDll("TmiaCd")]
        public string TmiaCd { get; set; }

        [MapFromDll("StatCdCounter")]
        public int Counter { get; set; } = 0;
    }

    /// <summary>
    /// The only class here without ModNo. RecNo has no tag and stays 0 unless assigned, and Year is
    /// tagged "Period".
    /// </summary>
    public class TinValDll
    {
        public int RecNo { get; set; } = 0;

        [MapFromDll("IdNo")]
        public string Tin { get; set; }

        [MapFromDll("ValCd")]
        public int ValCd { get; set; } = 0;

        [MapFromDll("Value")]
        public string Value { get; set; }

        [MapFromDll("Period")]
        public int Year { get; set; } = 0;
    }

    /// <summary>
    /// Keyed by TxnNo and ModNo. It also holds a second pair, XRecMod and XRecTran, and the XRef
    /// group (XrTaxId, XrYear, XrMo, XrTypeNo, XrModDesc), which has the same types as ModuleDll's
    /// IdNo, TaxYear, TaxMonth, TaxType and ModDesc.
    /// </summary>
    public class TranDll
    {
        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("Added", true, "T")]
        public string RecSource { get; set; }

        [MapFromDll("Code")]
        public int Code { get; set; } = 0;

        [MapFromDll("Date", asciiDates: true)]
        public int Date { get; set; } = 0;

        [MapFromDll("Amount")]
        public double Amount { get; set; } = 0.00;

        /// <summary>
        /// The only tag with four arguments: a null third argument and "F" as the fourth, where the
        /// other string flags put "T" third.
        /// </summary>
        [MapFromDll("Excluded", true, null, "F")]
        public string UseIncl { get; set; }

        [MapFromDll("AdjDate", asciiDates: true)]
        public int UseAdjDat { get; set; } = 0;

        [MapFromDll("SuspDate", asciiDates: true)]
        public int UseBlkDat { get; set; } = 0;

        [MapFromDll("CancelTxnNo")]
        public int XCancel { get; set; } = 0;

        [MapFromDll("RefNo")]
        public int IdNum { get; set; } = 0;

        [MapFromDll("TranType")]
        public int TranType { get; set; } = 0;

        [MapFromDll("XRecMod")]
        public int XRecMod { get; set; } = 0;

        [MapFromDll("XRecTxnNo")]
        public int XRecTran { get; set; } = 0;

        [MapFromDll("Comment")]
        public string Comment { get; set; }

        [MapFromDll("ExcludeCode")]
        public int ExclCode { get; set; } = 0;

        [MapFromDll("ReduceGATT")]
        public int CarryBack { get; set; } = 0;

        /// <summary>
        /// CbYear, Date1, StatOver and StatUnder have no tag; the ints stay 0 and the strings stay
        /// null until assigned.
        /// </summary>
        public int CbYear { get; set; } = 0;

        [MapFromDll("SuspCode")]
        public int SuspCode { get; set; } = 0;

        public int Date1 { get; set; } = 0;

        [MapFromDll("XRefTaxId")]
        public string XrTaxId { get; set; }

        [MapFromDll("XRefYear")]
        public int XrYear { get; set; } = 0;

        [MapFromDll("XRefMo")]
        public int XrMo { get; set; } = 0;

        [MapFromDll("XRefTaxType")]
        public int XrTypeNo { get; set; } = 0;

        [MapFromDll("StateExpDate", asciiDates: true)]
        public int StateXPdt { get; set; } = 0;

        public string StatOver { get; set; }

        public string StatUnder { get; set; }

        [MapFromDll("QUAMERAAdded", true, "T")]
        public string QUAMERAAdded { get; set; }

        [MapFromDll("DataSrc")]
        public int DataSrc { get; set; } = 0;

        [MapFromDll("XRefModDesc")]
        public string XrModDesc { get; set; }
    }

    public class TranValDll
    {
        [MapFromDll("ModNo")]
        public int ModNo { get; set; } = 0;

        [MapFromDll("TxnNo")]
        public int TxnNo { get; set; } = 0;

        [MapFromDll("ValCd")]
        public int ValCd { get; set; } = 0;

        [MapFromDll("Value")]
        public string Value { get; set; }

        /// <summary>
        /// OrigVal is a second string beside Value, so one row can hold two values for the same
        /// ModNo, TxnNo and ValCd.
        /// </summary>
        [MapFromDll("OrigVal")]
        public string OrigVal { get; set; }
    }
}
