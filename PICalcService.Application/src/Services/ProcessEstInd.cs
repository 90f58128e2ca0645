/*
 * Builds the estimated-tax penalty report for one module: a header, a list of supplemental
 * calculation rows and four installment columns. LoadReportTable is the entry point. It finds the
 * report link number for the calculation's penalty code and passes it to
 * GenerateReportPenaltyCode. That method merges the RecType 2 pay rows, which
 * GetSupplementaryResults sorts and annotates, with the penalty results for the same code. It also
 * builds the columns from the RecType 1 rows through GetEstIndRepInstallments. GetHeader is
 * independent and only reads the DecPenalty repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Enums;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Holds no state beyond its four injected repositories, so each call works only from its
    /// arguments and repository lookups.
    /// </summary>
    public class ProcessEstInd : IProcessEstInd
    {
        private readonly IRepository<TranCode> _tranCodeRepository;
        private readonly IRepository<TaxType> _taxTypeRepository;
        private readonly IRepository<DecPenalty> _decPenaltyRepository;
        private readonly IRepository<ReportList> _reportListRepository;

        public ProcessEstInd(IRepository<TranCode> tranCodeRepository,
                IRepository<TaxType> taxTypeRepository, IRepository<DecPenalty> decPenaltyRepository,
                IRepository<ReportList> reportListRepository)
        {
            _tranCodeRepository = tranCodeRepository;
            _taxTypeRepository = taxTypeRepository;
            _decPenaltyRepository = decPenaltyRepository;
            _reportListRepository = reportListRepository;
        }

        public (IEnumerable<ReportEstIndDataModel> reports, IEnumerable<EstIndRepInstallmentsModel> reportsInstallments)
            LoadReportTable(IEnumerable<EstIndPayDll> estIndPays,
                    IDictionary<(int penCode, int penNum), int> reportLinkNumberPenCode,
                    IEnumerable<PenaltyResultDll> penaltyResults, EstIndCalcModel estIndCalc, Module module,
                    IEnumerable<EstIndOtherModel> estIndOthers)
        {

            // A report is produced only when the link map has an entry for the penalty code with
            // sub-number 0; otherwise both result lists are empty rather than null.
            if (estIndCalc == null || !reportLinkNumberPenCode.ContainsKey((estIndCalc.PenCode, 0)))
            {
                return (new List<ReportEstIndDataModel>(), new List<EstIndRepInstallmentsModel>());
            }

            return GenerateReportPenaltyCode(estIndPays, penaltyResults, estIndCalc, module, reportLinkNumberPenCode[(estIndCalc.PenCode, 0)], estIndCalc.PenCode, estIndOthers);

        }

        public ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, DateTime runToDate, CalcInfoModel calcInfo)
        {
            // First throws InvalidOperationException when no DecPenalty has the given code; a code
            // of 5 with description "Late" gives the title "Late Penalty".
            var title = _decPenaltyRepository.GetAll().First(dp => dp.Code == reportCode).Description + " Penalty";

            return new ReportHeaderModel
            {
                ReportLinkNum = reportLinkNumber,
                ReportNum = 1,
                ReportTitleTxt = title,
                ModuleNum = 1,
                Header1Text = "",
                Header2Text = "",
                Header3Text = "",
                RunToDate = runToDate,
                ModuleNettingStatusText = "",
                RunMethodText = "",
                NettingMethodText = "",
                GattMethodText = "",
                LCUMethodText = "",
                GattDate = "",
                LCUDate = "",
                LCU2Date = "",
                PrintHeaderInd = false,
                CorporateClientInd = false,
                ConsolidateErrorInd = false,
                ReportFooterTS = calcInfo.ReportDate.ToString(),
                NettingOverpayDate = new DateTime(1954, 1, 1),
                NettingUnderpayDate = new DateTime(1954, 1, 1),
                NettingSuspensionDate = DateTime.MinValue,
                CommentsInd = false,
                RevisedTotalAmount = 0,
                TranscriptTotalAmount = 0,
                RevisedUnderpayAmount = 0,
                TranscriptUnderpayAmount = 0,
                DeferredInterestAmount = 0,
                RevisedOverpayAmount = 0,
                TranscriptOverpayAmount = 0,
                OverpayInterestAmount = 0,
                PrincipleInterestAmount = 0,
                RefundAmount = 0,
                Interest1Amount = 0,
                Interest2Amount = 0,
                RevisedInterestAmount = 0,
                AbateInterestAmount = 0,
                NettingInd = false,
                Section1HeaderText = "",
                Section2HeaderText = "",
                Footer1Text = "",
                Footer2Text = "",
                Footer3Text = "Copyright © 2002-2024 ExampleCo, Inc. www.exampleco.example",
                ProductVersionText = "ExampleCo InterestNet 7.2.10"
            };
        }

        private (IEnumerable<ReportEstIndDataModel> Data, IEnumerable<EstIndRepInstallmentsModel> Installments)
            GenerateReportPenaltyCode(IEnumerable<EstIndPayDll> estIndPays, IEnumerable<PenaltyResultDll> penaltyResults,
                                EstIndCalcModel estIndCalc, Module module, int reportLinkNumber, int penaltyCode,
                                IEnumerable<EstIndOtherModel> estIndOthers)
        {
            // Requires at least one RecType 2 pay row, because firstRow below calls First on this
            // list, which throws when the list is empty.
            var reportData = GetSupplementaryResults(estIndPays, estIndCalc, module)
                .Select(s => new ReportEstIndDataModel
                {
                    Header1Text = s.Title1,
                    Header2Text = s.Title2,
                    InstallPeriod = s.InstNo,
                    FirstInstallPeriodInd = s.DateHead,
                    InstallPeriodDueDate = s.InstDue,
                    InstallPeriodAmountDue = s.InstAmountDue,
                    PaymentAppliedDate = s.InstDate,
                    PaymentMonth = s.YearMonth,
                    NextPayment = s.PDateHead,
                    PaymentAmountApplied = s.InstPaidAmount,
                    QuarterStartDate = s.QtrStart,
                    QuarterEndDate = s.QtrEnd,
                    CalcPeriodStartDate = s.PerStart,
                    CalcPeriodEndDate = s.PerEnd,
                    DaysInYear = s.DaysInYear,
                    DaysInQuarter = s.DaysInQtr,
                    InterestRate = s.Apr,
                    ComputedPenaltyAmount = s.Result,
                    FromYear = s.FormYear,
                    TransactionCode = s.Code,
                    TransactionDate = s.TranDate,
                    PenaltyAdjustmentAmount = s.TxnAmount,
                    SuspensionStartDate = s.SuspDate,
                    AdjustedDate = s.AdjDate,
                    TransactionDescription = s.Description,
                    SoftwareReleaseNum = "",
                    FarmerIndicator = s.Farmer,
                    ReportLinkNumber = reportLinkNumber,
                }).ToList();

            var installments = GetEstIndRepInstallments(estIndPays, estIndOthers);
            // Penalty rows carry no header text of their own, so they copy the titles and form
            // year from the first supplemental row.
            var firstRow = reportData.First();

            // This query and the Concat below are deferred. The date parsing and the per-row
            // TranCode lookup run only when the caller enumerates the returned sequence, and they
            // run again on each enumeration.
            var penaltyData = penaltyResults.Where(pr => pr.PenCode == penaltyCode)
                .Select(pr => new ReportEstIndDataModel
                {
                    Header1Text = firstRow.Header1Text,
                    Header2Text = firstRow.Header2Text,
                    FromYear = firstRow.FromYear,
                    TransactionCode = pr.Code,
                    TransactionDate = DateTimeHelper.ParseDate(pr.PenDate.ToString(), "yyyyMMdd"),
                    PenaltyAdjustmentAmount = pr.PenAmount,
                    SuspensionStartDate = DateTimeHelper.ParseDate(pr.SuspDate.ToString(), "yyyyMMdd"),
                    AdjustedDate = DateTimeHelper.ParseDate(pr.AdjDate.ToString(), "yyyyMMdd"),
                    TransactionDescription = _tranCodeRepository.GetAll().First(tc => tc.Code == pr.Code).Desc
                });

            return (reportData.Concat(penaltyData), installments);
        }

        private IEnumerable<EstIndRepInstallmentsModel> GetEstIndRepInstallments(IEnumerable<EstIndPayDll> estIndPays,
                IEnumerable<EstIndOtherModel> estIndOthers)
        {
            // Withholdings are spread evenly over the four columns; a total of 1000 gives 250 to
            // each.
            var withholdingsPaid = estIndOthers.Where(o => o.Type == EstIndOtherType.Witholdings).Sum(o => o.Amount) / 4;
            // Each column needs exactly one RecType 1 row for its installment number, from 1 to 4;
            // First throws if one is missing and takes the first if several match.
            var a = GetEstIndRepInstallment("a", estIndPays.First(e => e.RecType == 1 && e.InstNo == 1),
                    estIndOthers.Where(o => o.Type == EstIndOtherType.Payments && o.Quarter == 1).Sum(o => o.Amount),
                    withholdingsPaid);
            // Each later column receives the previous one, so the columns must be built in order a
            // to d for the carry-over amounts to flow.
            var b = GetEstIndRepInstallment("b", estIndPays.First(e => e.RecType == 1 && e.InstNo == 2),
                    estIndOthers.Where(o => o.Type == EstIndOtherType.Payments && o.Quarter == 2).Sum(o => o.Amount),
                    withholdingsPaid, a);
            var c = GetEstIndRepInstallment("c", estIndPays.First(e => e.RecType == 1 && e.InstNo == 3),
                    estIndOthers.Where(o => o.Type == EstIndOtherType.Payments && o.Quarter == 3).Sum(o => o.Amount),
                    withholdingsPaid, b);
            var d = GetEstIndRepInstallment("d", estIndPays.First(e => e.RecType == 1 && e.InstNo == 4),
                    estIndOthers.Where(o => o.Type == EstIndOtherType.Payments && o.Quarter == 4).Sum(o => o.Amount),
                    withholdingsPaid, c);
            // Quarter 5 payments are reported only on the last column. They are not fed into
            // the line 12 to 16 chain.
            d.PmtsAfterLastPer = estIndOthers.Where(o => o.Type == EstIndOtherType.Payments && o.Quarter == 5).Sum(o => o.Amount);

            return new List<EstIndRepInstallmentsModel> { a, b, c, d };
        }

        private EstIndRepInstallmentsModel GetEstIndRepInstallment(string columnId, EstIndPayDll estIndPay,
                double estTaxPaid, double withholdingsPaid, EstIndRepInstallmentsModel previous = null)
        {
            var estTaxPaidWith = estIndPay.InstPYAmt + estIndPay.CredElect;
            var line13Amt = previous == null ? 0 : estTaxPaidWith + previous.OverpayAmt;
            var line14Amt = previous == null ? 0 : previous.Line16Amt + previous.UnderpayAmt;
            var line15Amt = previous == null ? estTaxPaidWith : line13Amt - line14Amt < 0 ? 0 : line13Amt - line14Amt;
            var line16Amt = previous == null ? 0 : DoubleHelper.CompareDoubles(line15Amt, 0) ? line14Amt - line13Amt : 0;

            return new EstIndRepInstallmentsModel
            {
                ColumnId = columnId,
                InstallPrdDueDt = DateTimeHelper.ParseDate(estIndPay.InstDue.ToString(), "yyyyMMdd") ?? DateTime.MinValue,
                InstallPrdDueAmt = estIndPay.InstAmtDue,
                EstTaxPaidWith = estTaxPaidWith,
                EstTaxPaid = estTaxPaid,
                CredElectTransfers = estIndPay.CredElect,
                WithholdingsPaid = withholdingsPaid,
                Line12Amt = previous?.OverpayAmt ?? 0,
                Line13Amt = line13Amt,
                Line14Amt = line14Amt,
                Line15Amt = line15Amt,
                Line16Amt = columnId == "d" ? 0 : line16Amt,
                UnderpayAmt = line15Amt <= estIndPay.InstAmtDue ? estIndPay.InstAmtDue - line15Amt : 0,
                OverpayAmt = columnId == "d" ? 0 : estIndPay.InstAmtDue <= line15Amt ? line15Amt - estIndPay.InstAmtDue : 0,
                PmtsAfterLastPer = 0,
            };
        }

        /// <summary>
        /// Turns the RecType 2 pay rows into sorted supplemental rows. Three passes over the
        /// materialised list then mark installment starts, number payment-date groups and clip each
        /// calculation period to its quarter.
        /// </summary>
        private IEnumerable<ReportEstIndCalcIndRow> GetSupplementaryResults(IEnumerable<EstIndPayDll> estIndPays,
                EstIndCalcModel estIndCalc, Module module)
        {
            string title1 = "Supplemental Form 2210 Calculations";
            // The tax month is zero-padded to two digits, so TaxMonth 3 appears as "/03" after the
            // tax year.
            string title2 = module.IdNo + "   Tax Period: " + module.TaxYear + "/" + module.TaxMonth.ToString().PadLeft(2, '0');

            // The sort order puts rows of the same due date together, and the marking passes below
            // rely on adjacent rows to detect group changes.
            var results = estIndPays.Where(e => e.RecType == 2).OrderBy(e => e.InstDue)
                .ThenBy(e => e.InstPDate).ThenBy(e => e.PYMntNo).ThenBy(e => e.QtrStart)
                .Select(e => new ReportEstIndCalcIndRow
                {
                    Title1 = title1,
                    Title2 = title2,
                    InstNo = e.InstNo,
                    DateHead = 0,
                    InstDue = DateTimeHelper.ParseDate(e.InstDue.ToString(), "yyyyMMdd") ?? new DateTime(1, 1, 1),
                    InstAmountDue = e.InstAmtDue,
                    InstDate = DateTimeHelper.ParseDate(e.InstPDate.ToString(), "yyyyMMdd") ?? new DateTime(1, 1, 1),
                    YearMonth = e.PYMntNo,
                    PDateHead = 0,
                    InstPaidAmount = e.InstPYAmt,
                    QtrStart = DateTimeHelper.ParseDate(e.QtrStart.ToString(), "yyyyMMdd") ?? new DateTime(1, 1, 1),
                    QtrEnd = DateTimeHelper.ParseDate(e.QtrEnd.ToString(), "yyyyMMdd") ?? new DateTime(1, 1, 1),
                    PerStart = DateTime.MinValue,
                    PerEnd = DateTime.MinValue,
                    DaysInYear = e.DaysInYr,
                    DaysInQtr = e.DaysInQtr,
                    Apr = e.Apr,
                    Result = e.Result,
                    FormYear = module.TaxYear,
                    Code = 0,
                    TranDate = DateTime.MinValue,
                    TxnAmount = 0,
                    SuspDate = DateTime.MinValue,
                    AdjDate = DateTime.MinValue,
                    Description = "",
                    Farmer = 0,
                    Release = ""
                }).ToList();

            // Marks the first row of each run of equal InstNo. prevNo starts at 0, so the first
            // row is marked unless its InstNo is 0.
            var prevNo = 0;
            foreach (var result in results)
            {
                if (result.InstNo != prevNo)
                {
                    result.DateHead = 1;
                    prevNo = result.InstNo;
                }
            }

            // The counter starts at 1 and is incremented before it is assigned, so the first group
            // gets 2. A new group starts when the payment month changes or an installment begins.
            // For rows (inst 1, month 5), (1, 5), (1, 6), (2, 6), PDateHead becomes 2, 2, 3, 4.
            var prevDate = 0;
            var datehead = 1;
            foreach (var result in results)
            {
                if (result.YearMonth != prevDate || result.DateHead == 1)
                {
                    prevDate = result.YearMonth;
                    datehead++;
                }

                result.PDateHead = datehead;
            }

            // The calculation period is the overlap of the due-to-paid span with the quarter. It
            // starts at the later of InstDue and QtrStart and ends at the earlier of InstDate and
            // QtrEnd. Rows without a parsed quarter start keep MinValue for both.
            foreach (var result in results)
            {
                if (result.QtrStart != DateTime.MinValue)
                {
                    result.PerStart = result.InstDue > result.QtrStart ? result.InstDue : result.QtrStart;
                    result.PerEnd = result.InstDate < result.QtrEnd ? result.InstDate : result.QtrEnd;
                }
            }

            return results;
        }
    }
}
