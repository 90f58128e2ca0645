/*
 * Turns penalty calculation output into flat report rows for two penalty codes, and builds a
 * report header with mostly fixed values. LoadReportTable takes each distinct code and number pair
 * from the calculation rows that has a report link number, and passes it to
 * GenerateReportPenaltyCode. That method appends three sections in order: notices sorted by date;
 * transaction rows; and adjustment rows from the penalty results. The transaction rows come from
 * walking the monthly period rows and grouping months with the same balance and rate into one
 * penalty row, with balance, tax and payment rows around them. Titles, tax type and transaction
 * descriptions are looked up through the injected repositories on every call, and First throws
 * when a code has no match.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Holds only the injected repositories; all running state of a report lives in locals, so
    /// calls do not affect each other.
    /// </summary>
    public class ProcessFTP : IProcessFTP
    {
        /// <summary>
        /// These are the only two penalty codes that produce report rows; LoadReportTable drops
        /// every other code.
        /// </summary>
        private const int PenaltyCodeF2 = 100002;
        private const int PenaltyCodeF3 = 100003;
        /// <summary>
        /// Section codes follow the order in which GenerateReportPenaltyCode appends rows: notices,
        /// then transactions, then adjustments.
        /// </summary>
        private const int SectionNotices = 3;
        private const int SectionTransactions = 4;
        private const int SectionAdjustments = 5;
        /// <summary>
        /// Sub-section codes are set only on transaction rows: the opening balance, a penalty
        /// stretch, and the tax and payment rows written when the balance changes.
        /// </summary>
        private const int SubSectionBalance = 1;
        private const int SubSectionPenalty = 2;
        private const int SubSectionTaxes = 3;
        private const int SubSectionPayments = 4;

        /// <summary>
        /// Each lookup calls GetAll and matches by code with First, so a code absent from a
        /// repository raises InvalidOperationException.
        /// </summary>
        private readonly IRepository<TranCode> _tranCodeRepository;
        private readonly IRepository<TaxType> _taxTypeRepository;
        private readonly IRepository<DecPenalty> _decPenaltyRepository;
        private readonly IRepository<ReportList> _reportListRepository;

        public ProcessFTP(IRepository<TranCode> tranCodeRepository, IRepository<TaxType> taxTypeRepository, IRepository<DecPenalty> decPenaltyRepository, IRepository<ReportList> reportListRepository)
        {
            _tranCodeRepository = tranCodeRepository;
            _taxTypeRepository = taxTypeRepository;
            _decPenaltyRepository = decPenaltyRepository;
            _reportListRepository = reportListRepository;
        }
        /// <summary>
        /// Concatenates the rows for every qualifying pair, in the order the pairs first appear in
        /// ftpCalcs; with no qualifying pair it returns an empty list.
        /// </summary>
        public IEnumerable<ReportFTPDataModel> LoadReportTable(IEnumerable<FTPa2Dll> ftpa2s, IEnumerable<FTPa3Dll> ftpa3s, IEnumerable<FTPNoticeModel> ftpNotices,
            IDictionary<(int, int), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module)
        {
            // Distinct on value tuples compares both members, so several calculation rows for one
            // code and number give one report, while the same code with another number gets its
            // own.
            var uniqueFTPc = ftpCalcs.Select(f => (f.PenCode, f.PenNum)).Distinct();
            var reports = new List<ReportFTPDataModel>();
            foreach (var ftpc in uniqueFTPc)
            {
                if (ftpc.PenCode == PenaltyCodeF2 || ftpc.PenCode == PenaltyCodeF3)
                {
                    // The dictionary key must match both code and number; pairs without a link
                    // number are skipped without any row.
                    if (reportLinkNumberPenCode.ContainsKey(ftpc))
                    {
                        // AddRange enumerates the deferred projection returned below, so the rows
                        // are built at this point.
                        reports.AddRange(GenerateReportPenaltyCode(ftpa2s, ftpa3s, ftpNotices, penaltyResults, ftpCalcs, module, reportLinkNumberPenCode[ftpc], ftpc.PenCode, ftpc.PenNum));
                    }
                }
            }

            return reports;
        }
        /// <summary>
        /// Only the link number, run-to date, title and footer timestamp depend on the arguments;
        /// every other text, flag and amount is a fixed value. The title is the penalty description
        /// followed by " Penalty", and First throws if reportCode is unknown.
        /// </summary>
        public ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, DateTime runToDate, CalcInfoModel calcInfo)
        {
            return new ReportHeaderModel()
            {
                ReportLinkNum = reportLinkNumber,
                ReportNum = 1,
                ReportTitleTxt = _decPenaltyRepository.GetAll().First(dp => dp.Code == reportCode).Description + " Penalty",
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
                Footer3Text = "Copyright © 2002-2024 Northwind Ledger Systems, Inc. www.northwind-ledger.example",
                ProductVersionText = "QUAMERA InterestNet 7.2.10"
            };
        }

        /// <summary>
        /// Builds the notice, transaction and adjustment rows for one code and number pair, then
        /// stamps the report link number on each of them.
        /// </summary>
        private IEnumerable<ReportFTPDataModel> GenerateReportPenaltyCode(IEnumerable<FTPa2Dll> ftpa2s, IEnumerable<FTPa3Dll> ftpa3s, IEnumerable<FTPNoticeModel> ftpNotices, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module, int reportLinkNumber, int penaltyCode, int penaltyNum)
        {
            // The last test checks the whole penalty result list, not the entries for this pair,
            // so a pair with no results of its own still gets notices and transactions when other
            // pairs have results. Since && binds tighter than ||, each code is tested only against
            // its own period list.
            if (ftpa2s.Count() == 0 && penaltyCode == PenaltyCodeF2 || 
                ftpa3s.Count() == 0 && penaltyCode == PenaltyCodeF3 ||
                penaltyResults.Count() == 0)
            {
                return Enumerable.Empty<ReportFTPDataModel>();
            }

            // Rows for the F3 code are filtered to this penalty number and copied into FTPa2Dll so
            // one loop serves both codes; F2 rows are used whole, with no number filter.
            var uPeriod = penaltyCode == PenaltyCodeF2 ? ftpa2s.ToList() :
                ftpa3s.Where(f => f.PNum == penaltyNum).Select(f => new FTPa2Dll
                {
                    StartDate = f.StartDate,
                    EndDate = f.EndDate,
                    UStartDate = f.UStartDate,
                    UEndDate = f.UEndDate,
                    Month = f.Month,
                    MonthCode = f.MonthCode,
                    Tax = f.Tax,
                    CumTax = f.CumTax,
                    Payments = f.Payments,
                    CumPmts = f.CumPmts,
                    Balance = f.Balance,
                    Rate = f.Rate,
                    TotRate = f.TotRate,
                    Penalty = f.Penalty,
                    CumPen = f.CumPen
                }).ToList();
            // Header1Text on every row is the bare penalty description, without the " Penalty"
            // suffix that GetHeader adds.
            var title1 = _decPenaltyRepository.GetAll().First(dp => dp.Code == penaltyCode).Description;
            // Built as id, tax type description, then "Tax Period: " with year and month; the
            // month is left-padded with zeros, so month 3 shows as 03.
            StringBuilder header2 = new StringBuilder();
            header2.Append(module.IdNo);
            header2.Append(" ");
            header2.Append(_taxTypeRepository.GetAll().First(tt => tt.Code == module.TaxType).Desc);
            header2.Append(" Tax Period: ");
            header2.Append(module.TaxYear);
            header2.Append("/");
            header2.Append(module.TaxMonth.ToString().PadLeft(2, '0'));
            // LoadReportTable takes each pair from ftpCalcs, so on that path these First calls
            // always find a row.
            DateTime? returnDue = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum).ReturnDueDate;
            var runToDate = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum).RunToDate;
            // Keeps MinValue for the F2 code, where only returnDue appears in the balance
            // description.
            DateTime? finalDate = DateTime.MinValue;
            // For 100002 the due date comes from the end date of month zero. For 100003 the due
            // date is kept from the calculation row, and the date shown is the end of month zero
            // of this penalty number.
            if (penaltyCode == PenaltyCodeF2)
            {
                // UEndDate is turned into text and parsed as yyyyMMdd, so it must hold eight
                // digits in that order. Every date column below is converted the same way, and
                // .Value assumes the parse succeeds. First throws if no month-zero row exists.
                returnDue = DateTimeHelper.ParseDate(ftpa2s.First(f => f.MonthCode == 0).UEndDate.ToString(), "yyyyMMdd");
            }
            else
            {
                finalDate = DateTimeHelper.ParseDate(ftpa3s.First(f => f.MonthCode == 0 && f.PNum == penaltyNum).UEndDate.ToString(), "yyyyMMdd");
            }
            var ftpCalc = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum);

            // Notices belong to this pair only and are sorted by assessment date. Transaction and
            // adjustment rows are appended to this same list afterwards.
            var reports = ftpNotices.Where(n => n.PenCode == penaltyCode && n.PenNum == penaltyNum).Select(n => new ReportFTPDataModel
            {
                Header1Text = title1,
                Header2Text = header2.ToString(),
                WithoutExtReturnDueDate = returnDue,
                InstallAgreeInd = ftpCalc.Instagr,
                SectionCode = SectionNotices,
                NoticeDate = n.AssesmentDate,
                LevyInd = n.Levy,
                JeopardyInd = n.Jeopardy,
                NoticePenaltyAmount = n.TotalAmount,
                ComputeThroughDate = runToDate,
                BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No",
                SuspendedInd = "No",
            }).OrderBy(f => f.NoticeDate).ToList();

            if (penaltyCode == PenaltyCodeF2 || penaltyCode == PenaltyCodeF3)
            {
                // Running state of the open stretch: monthCount months, dblPen summed penalty,
                // principal the balance it is charged on, startDate and endDate its span, and
                // prevRate its rate.
                int monthCount = 0;
                double dblPen = 0;
                double principal = 0;
                DateTime startDate = DateTime.MinValue, endDate = DateTime.MinValue;
                double? prevRate = 0;
                double originalRate = 0;
                // expectedEndDate stays MinValue until the last row sets it.
                DateTime prevEndDate = DateTime.MinValue, expectedEndDate = DateTime.MinValue;

                // The last-row test compares the one-based rowNumber with this count, so the final
                // row of the ordered walk gets the special handling below.
                var ftpa2Len = uPeriod.Count();
                var rowNumber = 0;
                bool skipped = false;
                // Ordering by MonthCode puts month zero first, so principal, rate and start date
                // are seeded before any month row reads them.
                foreach (var f in uPeriod.OrderBy(w => w.MonthCode))
                {
                    rowNumber++;
                    // original amounts
                    if (f.MonthCode == 0)
                    {
                        // The opening balance is month zero's tax plus payments. The first stretch
                        // starts on the day after month zero's end date.
                        principal = f.Tax + f.Payments;
                        originalRate = principal;
                        prevRate = f.Rate;
                        startDate = (DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value).AddDays(1);

                        var transactionReport = new ReportFTPDataModel();
                        transactionReport.Header1Text = title1;
                        transactionReport.Header2Text = header2.ToString();
                        transactionReport.WithoutExtReturnDueDate = returnDue;
                        transactionReport.InstallAgreeInd = ftpCalc.Instagr;
                        transactionReport.SectionCode = SectionTransactions;
                        transactionReport.BalanceComputeAmount = principal;
                        transactionReport.CalculationMonthsNum = 0;
                        transactionReport.PenaltyRate = 0;
                        transactionReport.TotalAmount = principal;
                        transactionReport.PenaltyBalanceAmount = 0.00;
                        // The F2 code shows the return due date and the F3 code shows the end of
                        // month zero for its number, matching how the dates were chosen above.
                        transactionReport.TransactionDescription = $"Balance as of {(penaltyCode == PenaltyCodeF2 ? "Return Due Date (" : "End of Grace Period (")}{(penaltyCode == PenaltyCodeF2 ? returnDue.Value.ToShortDateString() : finalDate.Value.ToShortDateString())})";
                        transactionReport.ComputeThroughDate = runToDate;
                        transactionReport.SubSectionCode = SubSectionBalance;
                        transactionReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                        transactionReport.SuspendedInd = "No";
                        reports.Add(transactionReport);
                    }
                    else
                    {
                        // Counts the current month into the open stretch before the tests decide
                        // whether the stretch closes.
                        monthCount++;
                        // The last row with a non-zero rate always forces a close through skipped.
                        // If it ends exactly one month after the row before it in the list, or the
                        // stretch has at most one month, it is folded into the closing stretch.
                        // Otherwise it is left for the one-month row written further down.
                        if (rowNumber == ftpa2Len && f.Rate != 0.0)
                        {
                            prevEndDate = DateTimeHelper.ParseDate(uPeriod[rowNumber - 2].UEndDate.ToString(), "yyyyMMdd").Value;
                            expectedEndDate = prevEndDate.AddMonths(1);
                            if (DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value == expectedEndDate || monthCount <= 1)
                            {
                                endDate = DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value;
                                dblPen += f.Penalty;
                                // Counted too, as the stretch's months are lowered by one below.
                                monthCount++;
                            }
                            skipped = true;
                        }
                        // Closes the stretch when the balance moved (compared to the cent), the
                        // rate changed, or the last row was reached. For example, months 1 to 3 at
                        // one balance and rate followed by a contiguous last month 4 give
                        // monthCount 5 here, lowered to 4, and one row covering all four
                        // penalties.
                        if (Math.Round(principal, 2) != Math.Round(f.Balance, 2) || f.Rate != prevRate || skipped)
                        {
                            // monthCount was raised for the current month above, so it is lowered here to
                            // count only the months of the stretch that is closing.
                            monthCount--;
                            var penaltyReport = new ReportFTPDataModel();
                            penaltyReport.Header1Text = title1;
                            penaltyReport.Header2Text = header2.ToString();
                            penaltyReport.WithoutExtReturnDueDate = returnDue;
                            penaltyReport.InstallAgreeInd = ftpCalc.Instagr;
                            penaltyReport.SectionCode = SectionTransactions;
                            penaltyReport.BalanceComputeAmount = principal;
                            penaltyReport.CalculationMonthsNum = monthCount;
                            // The stored rate is multiplied by 100 for display, so 0.05 is shown
                            // as 5.
                            penaltyReport.PenaltyRate = prevRate.Value * 100;
                            penaltyReport.TotalAmount = 0;
                            penaltyReport.PenaltyBalanceAmount = dblPen;
                            penaltyReport.TransactionDescription = $"Penalty ({startDate.ToShortDateString()}-{endDate.ToShortDateString()})";
                            penaltyReport.ComputeThroughDate = runToDate;
                            penaltyReport.SubSectionCode = SubSectionPenalty;
                            penaltyReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                            penaltyReport.SuspendedInd = "No";
                            reports.Add(penaltyReport);

                            // Reset variables for new section
                            startDate = DateTimeHelper.ParseDate(f.StartDate.ToString(), "yyyyMMdd").Value;
                            monthCount = 1;
                            prevRate = f.Rate;
                            // When the balance moved, the tax and payments are read from the row
                            // before the current one in the list (index rowNumber - 2), because rowNumber
                            // counts from one and has already been raised. If no such row exists
                            // they count as zero and no row is written.
                            if (f.Balance != principal)
                            {
                                double altTax = rowNumber - 2 >= 0 ? uPeriod[rowNumber - 2].Tax : 0.0;
                                double altPayment = rowNumber - 2 >= 0 ? uPeriod[rowNumber - 2].Payments : 0.0;
                                var altDate = rowNumber - 2 >= 0 ? DateTimeHelper.ParseDate(uPeriod[rowNumber - 2].UEndDate.ToString(), "yyyyMMdd").Value : DateTime.MinValue;
                                // The tax row is written before the payment row, so the payment
                                // row's balance already includes the tax. Zero amounts write no
                                // row.
                                if (altTax != 0)
                                {
                                    principal += altTax;

                                    var penaltyTaxReport = new ReportFTPDataModel();
                                    penaltyTaxReport.Header1Text = title1;
                                    penaltyTaxReport.Header2Text = header2.ToString();
                                    penaltyTaxReport.WithoutExtReturnDueDate = returnDue;
                                    penaltyTaxReport.InstallAgreeInd = ftpCalc.Instagr;
                                    penaltyTaxReport.SectionCode = SectionTransactions;
                                    penaltyTaxReport.BalanceComputeAmount = principal;
                                    penaltyTaxReport.CalculationMonthsNum = 0;
                                    penaltyTaxReport.PenaltyRate = 0.00001;
                                    penaltyTaxReport.TotalAmount = altTax;
                                    penaltyTaxReport.TransactionDescription = $"Taxes (through {altDate.ToShortDateString()})";
                                    penaltyTaxReport.ComputeThroughDate = runToDate;
                                    penaltyTaxReport.SubSectionCode = SubSectionTaxes;
                                    penaltyTaxReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                                    penaltyTaxReport.SuspendedInd = "No";
                                    reports.Add(penaltyTaxReport);
                                }
                                if (altPayment != 0)
                                {
                                    principal += altPayment;

                                    var penaltyPaymentReport = new ReportFTPDataModel();
                                    penaltyPaymentReport.Header1Text = title1;
                                    penaltyPaymentReport.Header2Text = header2.ToString();
                                    penaltyPaymentReport.WithoutExtReturnDueDate = returnDue;
                                    penaltyPaymentReport.InstallAgreeInd = ftpCalc.Instagr;
                                    penaltyPaymentReport.SectionCode = SectionTransactions;
                                    penaltyPaymentReport.BalanceComputeAmount = principal;
                                    penaltyPaymentReport.CalculationMonthsNum = 0;
                                    penaltyPaymentReport.PenaltyRate = 0.00001;
                                    penaltyPaymentReport.TotalAmount = altPayment;
                                    penaltyPaymentReport.TransactionDescription = $"Payments (through {endDate.ToShortDateString()})";
                                    penaltyPaymentReport.ComputeThroughDate = runToDate;
                                    penaltyPaymentReport.SubSectionCode = SubSectionPayments;
                                    penaltyPaymentReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                                    penaltyPaymentReport.SuspendedInd = "No";
                                    reports.Add(penaltyPaymentReport);
                                }
                            }
                            // The sum is cleared here and the current row's penalty is added after
                            // this block, so the new stretch starts with this month's penalty.
                            dblPen = 0;
                        }
                        // Fires only on the last row when it was not contiguous. For example,
                        // months 1 to 3 followed by a last month with a gap give a three-month row
                        // from the close above, and then this separate one-month row for the last
                        // month with its own dates, penalty and rate.
                        if (DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value != expectedEndDate && monthCount > 0 && skipped)
                        {
                            startDate = DateTimeHelper.ParseDate(f.UStartDate.ToString(), "yyyyMMdd").Value;
                            endDate = DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value;
                            dblPen = f.Penalty;
                            prevRate = f.Rate;

                            var penaltyReport = new ReportFTPDataModel();
                            penaltyReport.Header1Text = title1;
                            penaltyReport.Header2Text = header2.ToString();
                            penaltyReport.WithoutExtReturnDueDate = returnDue;
                            penaltyReport.InstallAgreeInd = ftpCalc.Instagr;
                            penaltyReport.SectionCode = SectionTransactions;
                            penaltyReport.BalanceComputeAmount = principal;
                            penaltyReport.CalculationMonthsNum = 1;
                            penaltyReport.PenaltyRate = prevRate.Value * 100;
                            penaltyReport.TotalAmount = 0;
                            penaltyReport.PenaltyBalanceAmount = dblPen;
                            penaltyReport.TransactionDescription = $"Penalty ({startDate.ToShortDateString()}-{endDate.ToShortDateString()})";
                            penaltyReport.ComputeThroughDate = runToDate;
                            penaltyReport.SubSectionCode = SubSectionPenalty;
                            penaltyReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                            penaltyReport.SuspendedInd = "No";
                            reports.Add(penaltyReport);
                        }
                        // Each month row ends by moving the stretch end, adding its penalty and
                        // making its balance the principal for the next comparison. No row is
                        // written after the loop, so a stretch still open at the end appears only
                        // through the last-row handling.
                        endDate = DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value;
                        dblPen += f.Penalty;
                        principal = f.Balance;
                    }
                }

                // Each penalty result for this pair becomes one adjustment row, in the order of
                // the input list. These rows carry no sub-section code and no balance or month
                // count.
                foreach (var penaltyResult in penaltyResults.Where(pr => pr.PenCode == penaltyCode && pr.PenNum == penaltyNum))
                {
                    var adjustmentReport = new ReportFTPDataModel();
                    adjustmentReport.Header1Text = title1;
                    adjustmentReport.Header2Text = header2.ToString();
                    adjustmentReport.WithoutExtReturnDueDate = returnDue;
                    adjustmentReport.InstallAgreeInd = ftpCalc.Instagr;
                    adjustmentReport.SectionCode = SectionAdjustments;
                    adjustmentReport.TransactionCode = penaltyResult.Code;
                    adjustmentReport.TransactionDate = DateTimeHelper.ParseDate(penaltyResult.PenDate.ToString(), "yyyyMMdd").Value;
                    adjustmentReport.TotalAmount = penaltyResult.PenAmount;
                    // The description comes from the transaction code table; First throws if the
                    // code is missing there.
                    adjustmentReport.TransactionDescription = _tranCodeRepository.GetAll().First(tc => tc.Code == penaltyResult.Code).Desc;
                    adjustmentReport.SuspensionStartDate = DateTimeHelper.ParseDate(penaltyResult.SuspDate.ToString(), "yyyyMMdd").Value;
                    adjustmentReport.AdjustedDate = DateTimeHelper.ParseDate(penaltyResult.AdjDate.ToString(), "yyyyMMdd").Value;
                    adjustmentReport.ComputeThroughDate = runToDate;
                    adjustmentReport.BankruptcyInd = ftpCalc.BankAgr ? "Yes" : "No";
                    adjustmentReport.SuspendedInd = "No";
                    reports.Add(adjustmentReport);
                }
            }

            // The projection is deferred, so rows are copied only when the caller enumerates them.
            // It sets the link number on every row and blanks the timestamp and release text.
            return reports.Select(report => new ReportFTPDataModel
            {
                ReportLinkNumber = reportLinkNumber,
                SectionCode = report.SectionCode,
                Header1Text = report.Header1Text,
                Header2Text = report.Header2Text,
                NoticeDate = report.NoticeDate,
                PenaltyRate = report.PenaltyRate,
                TransactionCode = report.TransactionCode,
                TransactionDate = report.TransactionDate,
                TransactionDescription = report.TransactionDescription,
                SuspensionStartDate = report.SuspensionStartDate,
                AdjustedDate = report.AdjustedDate,
                TimestampText = "",
                SoftwareReleaseNum = "",
                BalanceComputeAmount = report.BalanceComputeAmount,
                BankruptcyInd = report.BankruptcyInd,
                CalculationMonthsNum = report.CalculationMonthsNum,
                ComputeThroughDate = report.ComputeThroughDate,
                InstallAgreeEndDate = report.InstallAgreeEndDate,
                InstallAgreeInd = report.InstallAgreeInd,
                InstallAgreeStartDate = report.InstallAgreeStartDate,
                JeopardyInd = report.JeopardyInd,
                LevyInd = report.LevyInd,
                NoticePenaltyAmount = report.NoticePenaltyAmount,
                PenaltyBalanceAmount = report.PenaltyBalanceAmount,
                SubSectionCode = report.SubSectionCode,
                SuspendedInd = report.SuspendedInd,
                TotalAmount = report.TotalAmount,
                WithoutExtReturnDueDate = report.WithoutExtReturnDueDate,
            });
        }
    }
}
