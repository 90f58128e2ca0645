/*
 * Converts one penalty-calculation request and its fetched module and transaction data into the
 * fixed-layout struct arrays that make up an InputINPenalty. GetStructsINPenalty is the only
 * public entry point; it uses only the first module of the response and passes that module to each
 * private builder. Every builder returns an array one slot longer than the items it fills, so the
 * last slot stays at its default value and an empty input still yields a one-element array. The
 * interest repositories are read only for rate rows and the module's interest header. The
 * estimated-individual builder also returns payment and withholding amounts as models alongside
 * the struct input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PICalcService.Core.Enums;
using PICalcService.Core.Entities;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using PICalcService.Core.Structs;

namespace PICalcService.INPenalty
{
  /// <summary>
  /// Holds no per-call state beyond the two injected repositories, so one instance can serve
  /// repeated calls to GetStructsINPenalty.
  /// </summary>
  public class PrepareInputStructuresINPenalty : IPrepareInputStructuresINPenalty
  {
    /// <summary>
    /// Read in PrepareModuleL to find the interest header whose IntNo matches the module.
    /// </summary>
    private readonly IRepository<DecInterest> _repositoryDecInterest;
    /// <summary>
    /// Read in PrepareRateUnders for the rate rows of the module's interest number.
    /// </summary>
    private readonly IRepository<Interest> _repositoryInterest;

    public PrepareInputStructuresINPenalty(IRepository<DecInterest> repositoryDecInterest, IRepository<Interest> repositoryInterest)
    {
      _repositoryDecInterest = repositoryDecInterest;
      _repositoryInterest = repositoryInterest;
    }

    /// <summary>
    /// Throws if response.Modules is empty, because First() is used, and any further modules are
    /// ignored. The second tuple item lists payments and then withholdings from PrepareEstIndCalc,
    /// with amounts sign-flipped, and is empty when inputProcess.EstInd is null.
    /// </summary>
    public (InputINPenalty, IEnumerable<EstIndOtherModel>) GetStructsINPenalty(InputProcessModel inputProcess, ResponseProcessQUAMERAGetData response)
    {
      // Rate rows are loaded only if at least one main penalty is an EstIndCalc penalty.
      var prepareRateUnders = inputProcess.PenMains.Any(pm => pm.PenaltyType == PenaltyType.EstIndCalc);
      var module = response.Modules.First();
      //General Calc structs
      var (estIndCalc, estIndOther, modelsEstIndOther) = PrepareEstIndCalc(inputProcess.EstInd, module, response.Trans, response.TranVals);
      var result = new InputINPenalty
      {
        FTPCalcs = PrepareFTPCalc(inputProcess.FTPCalcs),
        FTPNotices = PrepareFTPNotices(inputProcess.FTPNotices),
        FTPAgreements = PrepareFTPAgreements(inputProcess.FTPAgreements),
        AccCalcs = PrepareAccCalc(inputProcess.AccCalcs),
        RateUnders = PrepareRateUnders(prepareRateUnders, module.IntNo),
        RunPens = PrepareRunPen(),
        PenMains = PreparePenMain(inputProcess.PenMains, inputProcess.CalcInfo),
        Modules = PrepareModuleL(module),
        EstIndCalcs = estIndCalc,
        EstIndOthers = estIndOther
      };
      return (result, modelsEstIndOther);
    }

    /// <summary>
    /// The result array is one slot longer than the input, so the last element keeps its default
    /// value. For example, two FTP models produce three elements. The same layout is used by every
    /// other Prepare method here. Nullable flags map to 1 only when true, so false and null both
    /// map to 0.
    /// </summary>
    private SFTPCalc[] PrepareFTPCalc(IEnumerable<FTPCalcModel> ftpCalcModels)
    {
      // Count() enumerates the input once here and the foreach below enumerates it again.
      var list = new SFTPCalc[ftpCalcModels.Count() + 1];

      int i = 0;
      foreach (var ftp in ftpCalcModels)
      {
        list[i] = new SFTPCalc
        {
          PenNo = ftp.PenCode,
          CalcNo = ftp.PenNum,
          AutoCom = 0,
          On = 1,
          InsAgre = ftp.Instagr == true ? 1 : 0,
          InsStDt = 0,
          InsEdDt = 0,
          Fraud = ftp.Fraud == true ? 1 : 0,
          IncRet = ftp.Incret == true ? 1 : 0,
          OvrAss = 1,
          OAssAmt = ftp.TaxAmount,
          OAssDt = ftp.TaxDate.ParseInt(),
          Bankagr = ftp.BankAgr == true ? 1 : 0
        };
        i++;
      }

      return list;
    }

    //Notices
    private SFTPNotice[] PrepareFTPNotices(IEnumerable<FTPNoticeModel> ftpNoticeModels)
    {
      // Same trailing default slot as PrepareFTPCalc. Levy and jeopardy flags become 1 only when
      // true.
      var list = new SFTPNotice[ftpNoticeModels.Count() + 1];
      int i = 0;
      foreach (var notice in ftpNoticeModels)
      {
        list[i] = new SFTPNotice
        {
          PenCode = notice.PenCode,
          CalcNo = notice.PenNum,
          AssDate = notice.AssesmentDate.ParseInt(),
          Levy = notice.Levy == true ? 1 : 0,
          Jprdy = notice.Jeopardy == true ? 1 : 0,
          PenAmt = notice.TotalAmount
        };
        i++;
      }
      return list;
    }

    //Agreements
    private SFTPAgreements[] PrepareFTPAgreements(IEnumerable<FTPAgreementsModel> ftpAgreementsModels)
    {
      // Same trailing default slot. Start and end dates are turned into integers with ParseInt.
      var list = new SFTPAgreements[ftpAgreementsModels.Count() + 1];
      int i = 0;
      foreach (var agreement in ftpAgreementsModels)
      {
        list[i] = new SFTPAgreements
        {
          PenCode = agreement.PenCode,
          CalcNo = agreement.PenNum,
          Type = agreement.PenaltyTypeCode,
          Start = agreement.StartDate.ParseInt(),
          End = agreement.EndDate.ParseInt()
        };
        i++;
      }
      return list;
    }

    //Accuracy penalties
    private SAccCalc[] PrepareAccCalc(IEnumerable<AccCalcModel> accCalcModels)
    {
      // Same trailing default slot. Only the penalty code, number, rate and tax amount come from
      // the model, and every other field is a fixed value.
      var list = new SAccCalc[accCalcModels.Count() + 1];
      int i = 0;
      foreach (var accCalc in accCalcModels)
      {
        list[i] = new SAccCalc
        {
          PenNo = accCalc.PenCode,
          CalcNo = accCalc.PenNum,
          AutoCom = 0,
          On = 1,
          PenRate = accCalc.PenRate,
          PnAssDt = 0,
          OvrAdj = 1,
          OAdjAmt = accCalc.TaxAmount,
          OAdjDt = 0,
          IntCmDt = 0,
          OvrTax = 0,
          OTaxAmt = 0.0
        };
        i++;
      }
      return list;
    }

    //Estimate Individual Calc structs
    private (SEstIndCalc[], SEstIndOther[], IEnumerable<EstIndOtherModel>) PrepareEstIndCalc(EstIndCalcModel estIndCalcModel, Module module, IEnumerable<Tran> transcripts, IEnumerable<TranVal> tranVals)
    {
      // With no estimate model, both struct arrays hold a single default element and the models
      // list is empty.
      if (estIndCalcModel == null)
      {
        return
        (
          new SEstIndCalc[1],
          new SEstIndOther[1],
          new List<EstIndOtherModel>()
        );
      }

      // Installment dates come from the module's tax year and month and feed both Per1Dt to Per4Dt
      // and the quarter grouping in Payment.
      var period = SetInstallmentDateInd(estIndCalcModel, module);
      // Only index 0 is filled, and index 1 stays at its default value.
      var arraySEstIndCalc = new SEstIndCalc[2];
      arraySEstIndCalc[0] = new SEstIndCalc
      {
        AgiExc = 0,
        AssDt = 0,
        AutoCom = 0,
        CTCrd = 0.0,
        CurrTax = estIndCalcModel.CurrentYearTaxAmount,
        Dead = 0,
        DeathDt = 0,
        EICrd = 0.0,
        ExcAmt1 = 0.0,
        ExcAmt2 = 0.0,
        ExcAmt3 = 0.0,
        ExcAmt4 = 0.0,
        ExcAmt6 = 0.0,
        ExcNo = 0,
        ExcpTb = 0,
        Farmer = 0,
        FormYr = module.TaxYear,
        HICrd = 0.0,
        JntRet = 0,
        MarrSep = 0,
        MonPer = 12,
        NoPYSH = 0,
        NPYrRet = estIndCalcModel.PriorYearReturn == true ? 0 : 1,
        NrAlien = 0,
        Oceamt = 0.0,
        OFuelAm = 0.0,
        OpyAmt1 = 0.0,
        OpyAmt2 = 0.0,
        OpyAmt3 = 0.0,
        OpyAmt4 = 0.0,
        OPyAmt6 = 0.0,
        OthTax = 0.0,
        OvrCE = 0,
        PenNo = estIndCalcModel.PenCode,
        Per1Dt = period.PeriodDT1.ParseInt(),
        Per2Dt = period.PeriodDT2.ParseInt(),
        Per3Dt = period.PeriodDT3.ParseInt(),
        Per4Dt = period.PeriodDT4.ParseInt(),
        Per6Dt = 0,
        PyrTax = estIndCalcModel.PriorYearTaxAmount,
        WaivEnt = 0,
        WaivPrt = 0,
        WHPdDt = 0,
        WithOv1 = 0.0,
        WithOv2 = 0.0,
        WithOv3 = 0.0,
        WithOv4 = 0.0,
        WithOv6 = 0.0
      };

      // The four selectors are lazy LINQ queries, so Count() below and each foreach run them again
      // against transcripts.
      var fuel = FuelTaxCredit(module, transcripts, tranVals);
      var payments = Payment(module, transcripts, period);
      var elct = CreditElct(module, transcripts);
      var withholdings = Withholdings(module, transcripts);

      // Entries are written in this order: fuel credits (Type 1), payments (Type 2), credits (Type
      // 3), and withholdings (Type 5), followed by one default slot.
      var arraySEstIndOthers = new SEstIndOther[fuel.Count() + payments.Count()
        + elct.Count() + withholdings.Count() + 1];
      int j = 0;
      foreach (var item in fuel)
      {
        // The lookup cannot fail, because each item came from a transcript with this ModNo and
        // TxnNo. If several transcripts share them, the first one is used.
        var tran = transcripts.First(t => t.ModNo == item.ModNo && t.TxnNo == item.TxnNo);
        arraySEstIndOthers[j] = new SEstIndOther
        {
          Type = 1,
          Qtr = 0,
          TxnNo = item.TxnNo,
          Date = (tran.AdjDate == DateTime.MinValue ? tran.Date : tran.AdjDate).ParseInt(),
          Amt = tran.Amount
        };
        j++;
      }

      var paymentModels = new List<EstIndOtherModel>();
      var withholdingModels = new List<EstIndOtherModel>();
      foreach (var item in payments)
      {
        var tran = transcripts.First(t => t.ModNo == item.ModNo && t.TxnNo == item.TxnNo);
        arraySEstIndOthers[j] = new SEstIndOther
        {
          Type = 2,
          Qtr = item.Quarter,
          TxnNo = item.TxnNo,
          Date = tran.Date.ParseInt(),
          Amt = tran.Amount
        };
        j++;

        // The amount is negated. The model carries the quarter assigned in Payment.
        paymentModels.Add(new EstIndOtherModel
        {
          Quarter = item.Quarter,
          Type = EstIndOtherType.Payments,
          Amount = -tran.Amount
        });
      }

      foreach (var item in elct)
      {
        var tran = transcripts.First(t => t.ModNo == item.ModNo && t.TxnNo == item.TxnNo);
        arraySEstIndOthers[j] = new SEstIndOther
        {
          Type = 3,
          Qtr = 1,
          TxnNo = item.TxnNo,
          Date = tran.Date.ParseInt(),
          Amt = tran.Amount
        };
        j++;
      }

      foreach (var item in withholdings)
      {
        var tran = transcripts.First(t => t.ModNo == item.ModNo && t.TxnNo == item.TxnNo);
        arraySEstIndOthers[j] = new SEstIndOther
        {
          Type = 5,
          Qtr = 0,
          TxnNo = item.TxnNo,
          Date = (tran.AdjDate == DateTime.MinValue ? tran.Date : tran.AdjDate).ParseInt(),
          Amt = tran.Amount
        };
        j++;

        // Withholding models leave Quarter at its default and also negate the transcript amount.
        withholdingModels.Add(new EstIndOtherModel
        {
          Type = EstIndOtherType.Witholdings,
          Amount = -tran.Amount
        });
      }

      // Payments come first, then withholdings. Concat is lazy over the two filled lists.
      var modelsEstIndOthers = paymentModels.Concat(withholdingModels);
      return (arraySEstIndCalc, arraySEstIndOthers, modelsEstIndOthers);
    }

    //RateUnders
    private SRateUnder[] PrepareRateUnders(bool prepareRateUnders, int intNo)
    {
      // Rates are loaded only when at least one penalty is of the EstIndCalc type. Otherwise only
      // the default element is returned.
      if (!prepareRateUnders)
        return new SRateUnder[1];

      // The repository is queried twice, once to size the array and once to fill it. The array has
      // one trailing default slot, as elsewhere.
      var list = new SRateUnder[_repositoryInterest.GetAll().Where(i => i.InterestNo == intNo).Count() + 1];
      int index = 0;
      // Every row left after the filter has the same InterestNo, so this OrderBy keeps the order
      // in which the repository returns the rows.
      foreach (var item in _repositoryInterest.GetAll().Where(i => i.InterestNo == intNo).OrderBy(i => i.InterestNo))
      {
        list[index] = new SRateUnder
        {
          BeginDate = item.BeginDate,
          EndDate = item.EndDate,
          RateUnder = item.RUnder / 100.0
        };
        index++;
      }

      return list;
    }

    private SRunPen[] PrepareRunPen()
    {
      // Two slots: one fixed entry with PenNo 1 and CallCode 1, plus the default trailing slot.
      var list = new SRunPen[2];
      list[0] = new SRunPen
      {
        PenNo = 1,
        CallCode = 1
      };
      return list;
    }

    private SPenMain[] PreparePenMain(IEnumerable<PenMainModel> penMainModel, CalcInfoModel calcInfo)
    {
      // One entry per main penalty, plus one trailing default slot. Every entry takes its due date
      // from calcInfo.
      var list = new SPenMain[penMainModel.Count() + 1];

      int a = 0;
      foreach (var pm in penMainModel)
      {
        list[a] = new SPenMain
        {
          PenCode = pm.PenCode,
          CalcNo = pm.PenNum,
          DueDate = calcInfo.DueDate.ParseInt(),
          ExtDueDate = pm.PenCode == 101002 ? 0 : calcInfo.ExtendedDueDate.ParseInt(),
          RetRecDate = pm.PenCode == 101002 ? 0 : calcInfo.ReturnReceivedDate.ParseInt(),
          ThruDate = pm.PenaltyType == PenaltyType.FTPCalc || pm.PenaltyType == PenaltyType.EstIndCalc ? calcInfo.RunToDate.ParseInt() : 20991230
        };
        a++;
      }

      return list;
    }

    private SModuleL[] PrepareModuleL(Module module)
    {
      // Returns null when no header matches the module's IntNo. It is then only read inside the
      // GattOn and HotOn expressions.
      var decInt = _repositoryDecInterest.GetAll().FirstOrDefault(di => di.IntNo == module.IntNo);
      var arrSModuleL = new SModuleL[2];

      arrSModuleL[0] = new SModuleL
      {
        ModNo = module.ModNo,
        JurCD = module.JurCd,
        sIDNo = module.IdNo,
        TaxType = module.TaxType,
        TaxYear = module.TaxYear,
        TaxMonth = module.TaxMonth,
        ModStatus = module.ModStatus,
        ViewSel = module.ViewSel == true ? 1 : 0,
        IntNo = module.IntNo,
        DataSrc = module.DataSrc,
        ModDesc = module.ModDesc,
        TCList = module.TCList,
        TCConverted = 0,
        GattOn = decInt != null && decInt.HdrGATT == string.Empty && module.GattOn && module.JurCd == 1 || module.GattOn ? 1 : 0,
        GattDT = module.GattDate.ParseInt(),
        GattAmount = module.GattAmount,
        HotOn = decInt != null && decInt.HdrLCU == string.Empty && module.HotOn || module.HotOn ? 1 : 0,
        HotDT = module.HotDate.ParseInt(),
        HotAmount = module.HotAmount,
        GattMeth = 1,
        HotMeth = 3,
        ResetHot = 0,
        Hot2DT = module.Retfiled,
        NetOverDT = module.NetOverDate.ParseInt(),
        NetUnderDT = module.NetUnderDate.ParseInt(),
        OtherDT = module.OtherDate.ParseInt(),
        TaxStatus = "Unknown",
        ASED = 0,
        RDD = 0,
        AAReviewDT = 0,
        ArchiveStatus = 0,
        NetPotUnder = 0.0,
        NetPotOver = 0.0,
        ComputedBal = 0.0,
        LastRunDT = 0,
        ClaimDT = 0,
        ClaimOf = "",
        ClaimAllowedDT = 0,
        ClaimStatus = "",
        IRSTaxStatus = "",
        TxnSOL = 0
      };

      return arrSModuleL;
    }

    /// <summary>
    /// This function looks at the module sent through and works out the installment dates
    /// </summary>
    private PeriodDatesModel SetInstallmentDateInd(EstIndCalcModel model, Module module)
    {
      // A tax year of 0 makes the period end on December 31 of the current year. Otherwise the
      // period ends on the last day of TaxMonth, and DaysInMonth throws if TaxMonth is outside 1
      // to 12.
      DateTime periodEnd = module.TaxYear == 0 ? new DateTime(DateTime.Now.Year, 12, 31) : new DateTime(module.TaxYear, module.TaxMonth, DateTime.DaysInMonth(module.TaxYear, module.TaxMonth));
      // The period starts on the first day of the month eleven months before the end month, which
      // gives twelve whole months. For example, an end month of 12 gives a start month of 1.
      DateTime periodStart = new DateTime(periodEnd.AddMonths(-11).Year, periodEnd.AddMonths(-11).Month, 1);

      // The installment dates fall on the 15th of the months 3, 5, 8 and 12 months after the start
      // month. With a start month of 1, these are months 4, 6 and 9, and month 1 of the next year.
      DateTime p1 = new DateTime(periodStart.AddMonths(3).Year, periodStart.AddMonths(3).Month, 15);
      DateTime p2 = new DateTime(periodStart.AddMonths(5).Year, periodStart.AddMonths(5).Month, 15);
      DateTime p3 = new DateTime(periodStart.AddMonths(8).Year, periodStart.AddMonths(8).Month, 15);
      DateTime p4 = new DateTime(periodStart.AddMonths(12).Year, periodStart.AddMonths(12).Month, 15);

      return new PeriodDatesModel
      {
        PeriodDT1 = p1,
        PeriodDT2 = p2,
        PeriodDT3 = p3,
        PeriodDT4 = p4
      };
    }

    private IEnumerable<EstIndOtherModel> FuelTaxCredit(Module module, IEnumerable<Tran> transcripts, IEnumerable<TranVal> tranVals)
    {
      // Selects excluded transcripts of this module with code 766. It drops any transcript that
      // has a value row for the same module and transaction where code 6239 or 5076 carries "253".
      return transcripts.Where(t => t.ModNo == module.ModNo && t.Code == 766 && t.Excluded).
        Where(t => !tranVals.Any(v => v.ModNo == module.ModNo
        && v.TxnNo == t.TxnNo
        && ((v.ValCd == 6239 && v.Value == "253") || (v.ValCd == 5076 && v.Value == "253"))
      )).
      Select(t => new EstIndOtherModel
      {
        ModNo = module.ModNo,
        Quarter = 0,
        TxnNo = t.TxnNo
      });
    }

    private IEnumerable<EstIndOtherModel> Payment(Module module, IEnumerable<Tran> transcripts, PeriodDatesModel periodDates)
    {
      // Only excluded transcripts of this module with one of these four codes count as estimated
      // payments.
      var validTranCDs = new List<int> { 430, 660, 610, 5010 };
      return transcripts.Where(t => t.ModNo == module.ModNo
      && validTranCDs.Contains(t.Code)
      && t.Excluded
      ).Select(t => new EstIndOtherModel
      {
        ModNo = module.ModNo,
        Quarter = t.Date <= periodDates.PeriodDT1.AddDays(7) ? 1
            : t.Date.IsBetween(periodDates.PeriodDT1.AddDays(8), periodDates.PeriodDT2.AddDays(7)) ? 2
            : t.Date.IsBetween(periodDates.PeriodDT2.AddDays(8), periodDates.PeriodDT3.AddDays(7)) ? 3
            : t.Date.IsBetween(periodDates.PeriodDT3.AddDays(8), periodDates.PeriodDT4.AddDays(7)) ? 4 : 5,
        TxnNo = t.TxnNo,
        Type = EstIndOtherType.Payments,
      });
    }

    private IEnumerable<EstIndOtherModel> CreditElct(Module module, IEnumerable<Tran> transcripts)
    {
      // Excluded transcripts of this module with code 710 or 716 are treated as credits, with
      // quarter 0.
      var validTranCDs = new List<int> { 710, 716 };
      return transcripts.Where(t => t.ModNo == module.ModNo
      && validTranCDs.Contains(t.Code)
      && t.Excluded
      ).Select(t => new EstIndOtherModel
      {
        ModNo = module.ModNo,
        Quarter = 0,
        TxnNo = t.TxnNo,
        Type = EstIndOtherType.Credits,
      });
    }

    private IEnumerable<EstIndOtherModel> Withholdings(Module module, IEnumerable<Tran> transcripts)
    {
      // Excluded transcripts of this module with code 806 are treated as withholdings, with
      // quarter 0.
      return transcripts.Where(t => t.ModNo == module.ModNo
      && t.Code == 806
      && t.Excluded
      ).Select(t => new EstIndOtherModel
      {
        ModNo = module.ModNo,
        Quarter = 0,
        TxnNo = t.TxnNo,
        Type = EstIndOtherType.Witholdings
      });
    }
  }
}
