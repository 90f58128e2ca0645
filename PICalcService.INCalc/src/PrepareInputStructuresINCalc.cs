/*
 * Builds the input tables for one native interest run of a single module. The tables hold the
 * module's selected transactions, its summary, the interest rates for its rate table number, all
 * transaction codes and the run settings, and one penalty entry is made per penalty result. Every
 * array is one element longer than its data, with its last element left default. Rates and
 * transaction codes are read from the repositories on each call.
 */
using System.Collections.Generic;
using System.Linq;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Structs;

namespace PICalcService.INCalc
{
  public class PrepareInputStructuresINCalc : IPrepareInputStructuresINCalc
  {
    private readonly IRepository<Interest> _repositoryInterest;
    private readonly IRepository<TranCode> _repositoryTranCode;

    public PrepareInputStructuresINCalc(IRepository<Interest> repositoryInterest, IRepository<TranCode> repositoryTranCode)
    {
      _repositoryInterest = repositoryInterest;
      _repositoryTranCode = repositoryTranCode;
    }

    public (InputINCalc, SRunPen[]) GetStructsINCalc(IEnumerable<Tran> trans, int runSet, int runToDate, int runMethod, Module module, CalcInfoModel calcInfo, IEnumerable<PenaltyResultDll> penaltyResults)
    {
      var input = new InputINCalc
      {
        Transcripts = PrepareTranscripts(trans.Where(t => t.ModNo == module.ModNo && t.Excluded)),
        ModuleSummaries = PrepareModuleSummary(module),
        InterestTables = PrepareInterestTables(module),
        RunSets = new[] { new SRunSet { RunSet = runSet, RunTodate = runToDate, RunMeth = runMethod, CompMeth = 1 }, new SRunSet() },
        TranCodes = PrepareTranCodes()
      };
      // Penalties are returned beside the input rather than inside it, because RunComps takes them
      // as a separate argument of the native call.
      return (input, PreparePenalties(penaltyResults));
    }

    private STranscript[] PrepareTranscripts(IEnumerable<Tran> trans)
    {
      // One slot longer than the input, so the last element always stays default.
      var list = new STranscript[trans.Count() + 1];
      int i = 0;
      // The filtered sequence is enumerated twice, once by Count and once here, and the array size
      // relies on both passes yielding the same items.
      foreach (var tran in trans)
      {
        list[i] = new STranscript
        {
          ModNo = tran.ModNo,
          TxnNo = tran.TxnNo,
          RefNo = tran.RefNo,
          TranCD = tran.Code,
          TxnDT = tran.Date.ParseInt(),
          TxnAMT = tran.Amount,
          AdjDT = tran.AdjDate.ParseInt(),
          SuspDT = tran.SuspDate.ParseInt(),
          TranType = tran.TranType,
          Excluded = tran.Excluded ? 1 : 0,
          ExcludeCD = tran.ExcludeCode,
          ReduceGATT = tran.ReduceGATT,
          SuspCD = tran.SuspCode,
          Comment = tran.Comment ?? "",
          AbbrComment = tran.AbbrComment ?? "",
          Added = tran.Added ? 1 : 0,
          CancelTxnNo = tran.CancelTxnNo,
          XrefTaxID = tran.XRefTaxId ?? "",
          XrefPeriod = tran.XRefYear * 100 + tran.XRefMo,
          XrefTaxType = tran.XRefTaxType,
          XrefTxnNo = tran.XRecTxnNo,
          DataSrce = tran.DataSrc,
          StatExpDT = tran.StateExpDate.ParseInt(),
          SOLComment = ""
        };
        i++;
      }
      return list;
    }

    private SModuleSummary[] PrepareModuleSummary(Module module)
    {
      return new[]
      {
        new SModuleSummary
        {
          ModNo = module.ModNo,
          TaxType = module.TaxType,
          TaxYear = module.TaxYear,
          TaxMonth = module.TaxMonth,
          ModStatus = module.ModStatus,
          JurCd = module.JurCd,
          IdNo = module.IdNo ?? "",
          IntNo = module.IntNo,
          TcList = module.TCList
        },
        new SModuleSummary()
      };
    }

    private SInterestTable[] PrepareInterestTables(Module module)
    {
      // Only rates whose InterestNo equals the module's IntNo are kept, and they are sorted by
      // BeginDate, so the native table receives them in begin-date order.
      var rates = _repositoryInterest.GetAll().Where(i => i.InterestNo == module.IntNo).OrderBy(i => i.BeginDate).ToList();
      var list = new SInterestTable[rates.Count + 1];
      int index = 0;
      foreach (var item in rates)
      {
        list[index] = new SInterestTable
        {
          JurCd = module.JurCd,
          IntNo = item.InterestNo,
          BegDate = item.BeginDate,
          EndDate = item.EndDate,
          Est = item.Est,
          RUnder = item.RUnder,
          RLcu = item.RLCU,
          ROver = item.ROver,
          RGatt = item.RGATT,
          CompCd = item.CompCd,
          DaysCd = item.DaysCd,
          CompOp = item.CompOp
        };
        index++;
      }
      return list;
    }

    private STranCodeINCalc[] PrepareTranCodes()
    {
      // Every transaction code is sent, not only the codes used by the module's transactions.
      var codes = _repositoryTranCode.GetAll().ToList();
      var list = new STranCodeINCalc[codes.Count + 1];
      int index = 0;
      foreach (var item in codes)
      {
        list[index] = new STranCodeINCalc
        {
          Code = item.Code,
          Desc = item.Desc ?? "",
          DbcrSign = item.DbCrSign,
          TranType = item.TranType,
          SuspCode = item.SuspCode,
          ProgCode = "",
          GattWd = item.GattWd,
          UsedFor = item.UsedFor ?? ""
        };
        index++;
      }
      return list;
    }

    /// <summary>
    /// One entry per penalty result: the penalty code and the transaction code it was added under.
    /// </summary>
    private SRunPen[] PreparePenalties(IEnumerable<PenaltyResultDll> penaltyResults)
    {
      // With no penalty results, the array holds only the default closing entry.
      var list = new SRunPen[penaltyResults.Count() + 1];
      int index = 0;
      foreach (var item in penaltyResults)
      {
        // For example, a result with PenCode 5 and Code 160 becomes PenNo 5 and CallCode 160.
        list[index] = new SRunPen { PenNo = item.PenCode, CallCode = item.Code };
        index++;
      }
      return list;
    }
  }
}
