/*
 * Builds penalty report rows and a report header from calculation output, using repository lookups
 * for the descriptive text. LoadReportTable picks each distinct penalty code and number from the
 * calc rows and passes matching pairs to GenerateReportPenaltyCode. That method makes section-1
 * rows, one per monthly row, and section-2 rows, one per penalty result plus an override row. It
 * then tags every row with the report link number and sorts the rows by section. GetHeader is
 * separate: it builds one header whose fields are mostly fixed, with the title taken from the
 * penalty description table.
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

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Service call to process FTF data
    /// </summary>
    public class ProcessFTF : IProcessFTF
    {
        /// <summary>
        /// The repositories are read in full with GetAll and searched with First, so a code that
        /// has no matching entry throws InvalidOperationException instead of yielding an empty
        /// report.
        /// </summary>
        private readonly IRepository<TranCode> _tranCodeRepository;
        private readonly IRepository<TaxType> _taxTypeRepository;
        private readonly IRepository<DecPenalty> _decPenaltyRepository;
        private readonly IRepository<ReportList> _reportListRepository;

        public ProcessFTF(IRepository<TranCode> tranCodeRepository, IRepository<TaxType> taxTypeRepository, IRepository<DecPenalty> decPenaltyRepository, IRepository<ReportList> reportListRepository)
        {
            _tranCodeRepository = tranCodeRepository;
            _taxTypeRepository = taxTypeRepository;
            _decPenaltyRepository = decPenaltyRepository;
            _reportListRepository = reportListRepository;
        }

        /// <summary>
        /// Only pairs with penalty code 100001 that also have a link number make reports, and their
        /// rows are appended in the order the pairs first appear in ftpCalcs. For example, calc
        /// pairs (100001,1), (100001,1), (100001,2), (7,1) with a dictionary holding only
        /// (100001,1) lead to exactly one call.
        /// </summary>
        public IEnumerable<ReportFTFDataModel> LoadReportTable(IEnumerable<FTFa1Dll> ftfa1s, IDictionary<(int, int), int> reportLinkNumberPenCode, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module)
        {
            var distinctPenCodeNum = ftpCalcs.Select(f => (f.PenCode, f.PenNum)).Distinct();

            var reports = new List<ReportFTFDataModel>();
            foreach (var item in distinctPenCodeNum)
            {
                // The ContainsKey check keeps the indexer on the next line from throwing
                // KeyNotFoundException for a pair that has no link number.
                if (item.PenCode == 100001 && reportLinkNumberPenCode.ContainsKey(item))
                {
                    var report = GenerateReportPenaltyCode(ftfa1s, penaltyResults, ftpCalcs, module, reportLinkNumberPenCode[item], item.PenCode, item.PenNum);
                    // A null result means there were no FTF rows or no matching penalty result;
                    // that pair is skipped, and the method returns an empty list if every pair is
                    // skipped.
                    if (report != null) { reports.AddRange(report); }
                }
            }

            return reports;
        }


        /// <summary>
        /// The title is the description of the first DecPenalty row with reportCode, plus "
        /// Penalty", and it throws if no row matches. The footer timestamp is ReportDate formatted
        /// in the current culture, and the remaining fields are constants.
        /// </summary>
        public ReportHeaderModel GetHeader(int reportLinkNumber, int reportCode, DateTime runToDate, CalcInfoModel calcInfo)
        {
            return new ReportHeaderModel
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
                RevisedTotalAmount = 0.00,
                TranscriptTotalAmount = 0.00,
                RevisedUnderpayAmount = 0.00,
                TranscriptUnderpayAmount = 0.00,
                DeferredInterestAmount = 0.00,
                RevisedOverpayAmount = 0.00,
                TranscriptOverpayAmount = 0.00,
                OverpayInterestAmount = 0.00,
                PrincipleInterestAmount = 0.00,
                RefundAmount = 0.00,
                Interest1Amount = 0.00,
                Interest2Amount = 0.00,
                RevisedInterestAmount = 0.00,
                AbateInterestAmount = 0.00,
                NettingInd = false,
                Section1HeaderText = "",
                Section2HeaderText = "",
                Footer1Text = "",
                Footer2Text = "",
                Footer3Text = "Copyright © 2002-2024 Example Tax Software, Inc. www.taxsoftware.example",
                ProductVersionText = "Example InterestNet 7.2.10"
            };
        }

        /// <summary>
        /// Returns the rows of one penalty in deferred form; LoadReportTable's AddRange enumerates
        /// them. Past the null guard, the ftfa1 rows must contain MonthCode 0, 1 and 2, and
        /// ftpCalcs must contain the pair. Otherwise First throws.
        /// </summary>
        private IEnumerable<ReportFTFDataModel> GenerateReportPenaltyCode(IEnumerable<FTFa1Dll> ftfa1s, IEnumerable<PenaltyResultDll> penaltyResults, IEnumerable<FTPCalcModel> ftpCalcs, Module module, int reportLinkNumber, int penaltyCode, int penaltyNum)
        {
            // Count() enumerates the whole sequence just to test for emptiness. Both tests lead to
            // null, not to an empty sequence.
            if (ftfa1s.Count() == 0 || !penaltyResults.Any(pr => pr.PenCode == penaltyCode && pr.PenNum == penaltyNum))
            {
                return null;
            }

            var title1 = _decPenaltyRepository.GetAll().First(dp => dp.Code == penaltyCode).Description;
            var title2 = new System.Text.StringBuilder();
            // The second heading joins the module id, the tax type description and the period,
            // with the month padded to two digits, so TaxMonth 3 prints as "03".
            title2.Append(module.IdNo + " " + _taxTypeRepository.GetAll().First(tt => tt.Code == module.TaxType).Desc + " Tax Period: " + module.TaxYear + "/" + module.TaxMonth.ToString().PadLeft(2, '0'));
            // The calc row of this code and number supplies the income and fraud flags as
            // "Yes"/"No" text; the same row is looked up again for the override row.
            var income = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum).Incret ? "Yes" : "No";
            var fraud = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum).Fraud ? "Yes" : "No";
            var suspend = "No";
            // The MonthCode 0 row holds the rate as a fraction, so 0.05 becomes 5 for display.
            var rate = ftfa1s.First(f => f.MonthCode == 0).Rate * 100;
            // The MonthCode 2 row supplies the received, compute-through and due dates, the total
            // penalty and the balance used for the minimum.
            var ftfarow = ftfa1s.First(f => f.MonthCode == 2);
            // Dates are held as yyyyMMdd numbers; .Value on the nullable result throws if a date
            // does not parse, so only the extended due date is allowed to be missing.
            var returnRecv = DateTimeHelper.ParseDate(ftfarow.StartDate.ToString(), "yyyyMMdd").Value;
            var computeDt = DateTimeHelper.ParseDate(ftfarow.EndDate.ToString(), "yyyyMMdd").Value;
            var returnDue = DateTimeHelper.ParseDate(ftfarow.UStartDate.ToString(), "yyyyMMdd").Value;
            // The extended due date is optional. When it does not parse, MinValue stands in, so
            // the comparison below then always picks the unextended due date.
            var extreturnDue = DateTimeHelper.ParseDate(ftfarow.UEndDate.ToString(), "yyyyMMdd").HasValue ? DateTimeHelper.ParseDate(ftfarow.UEndDate.ToString(), "yyyyMMdd").Value : DateTime.MinValue;
            double penTotal = ftfarow.Penalty;
            double minthreshAmt;
            // The minimum threshold depends on the unextended due date: 100.00 before the first
            // cut-off, 135.00 before the second, and 205.00 on or after it.
            if (returnDue < new DateTime(2009, 1, 1))
            {
                minthreshAmt = 100.00;
            }
            else if (returnDue < new DateTime(2016, 1, 1))
            {
                minthreshAmt = 135.00;
            }
            else
            {
                minthreshAmt = 205.00;
            }
            // The minimum cannot exceed the balance: a balance of 80.00 against a 205.00 threshold
            // gives 80.00.
            var minimumPenalty = Math.Min(minthreshAmt, ftfarow.Balance);
            // The period end is five months after the later of the two due dates. The description
            // caps each month's end at this date so the last month does not run past it.
            var penEndDate = returnDue > extreturnDue ? returnDue.AddMonths(5) : extreturnDue.AddMonths(5);
            // Only the first MonthCode 1 row's balance is used, and it is repeated on every
            // section-1 row.
            var balanceDue = ftfa1s.First(f => f.MonthCode == 1).Balance;
            // Only rows with MonthCode 1 are summed, so this total is the count of those rows;
            // it is then capped at 5 months.
            var monthsLate = ftfa1s.Where(f => f.MonthCode == 1).Sum(f => f.MonthCode);
            // Initial and concurrent penalties are totalled over all monthly rows. With InitPen 50
            // and 50 and A2Pen 10 and 10, the pre-minimum amount is 100 − 20 = 80.
            var initialPenalty = ftfa1s.Where(f => f.MonthCode == 1).Sum(f => f.InitPen);
            var a2Penalty = ftfa1s.Where(f => f.MonthCode == 1).Sum(f => f.A2Pen);
            monthsLate = Math.Min(monthsLate, 5);
            // One row is built per monthly row. Only MonthlyPenaltyAmount, the period and its
            // description vary; the totals, threshold and dates repeat on each row. A description
            // reads like "Month 2 (start - end)", with dates in the current culture's short
            // format.
            var section1ReportModels = ftfa1s.Where(f => f.MonthCode == 1).Select(f => new ReportFTFDataModel
            {
                Header1Text = title1,
                Header2Text = title2.ToString(),
                WithoutExtReturnDueDate = returnDue,
                WithExtReturnDueDate = extreturnDue,
                ReturnReceivedDate = returnRecv,
                PenaltyMonthsNum = monthsLate,
                PenaltyRate = rate,
                IncomeReturnInd = income,
                FraudulentInd = fraud,
                ComputeThroughDt = computeDt,
                InterestBalanceAmount = balanceDue,
                MonthlyPenaltyAmount = f.InitPen,
                InitialCompPenaltyAmount = initialPenalty,
                ConcurrentFTPPenaltyAmount = a2Penalty,
                PreminimumPenaltyAmount = initialPenalty - a2Penalty,
                MinimumPenaltyAmount = minimumPenalty,
                TotalPenaltyAmount = penTotal,
                SectionCode = 1,
                PenaltyPeriod = f.Month,
                PenaltyPeriodDescription = "Month " + f.Month.ToString() + " (" + DateTimeHelper.ParseDate(f.UStartDate.ToString(), "yyyyMMdd").Value.ToShortDateString() + " - " + (DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value <= penEndDate ? DateTimeHelper.ParseDate(f.UEndDate.ToString(), "yyyyMMdd").Value : penEndDate).ToShortDateString() + ")",
                MinPenaltyThresholdAmount = minthreshAmt,
                SuspendedInd = suspend
            }).ToList();

            // Only the results of this code and number are listed.
            var section2ReportModels = penaltyResults.Where(p => p.PenCode == penaltyCode && p.PenNum == penaltyNum).Select(p => new ReportFTFDataModel
            {
                Header1Text = title1,
                Header2Text = title2.ToString(),
                WithoutExtReturnDueDate = returnDue,
                WithExtReturnDueDate = extreturnDue,
                ReturnReceivedDate = returnRecv,
                IncomeReturnInd = income,
                FraudulentInd = fraud,
                ComputeThroughDt = computeDt,
                SectionCode = 2,
                TransactionCode = p.Code,
                TransactionDescription = _tranCodeRepository.GetAll().First(tc => tc.Code == p.Code).Desc,
                TransactionDate = DateTimeHelper.ParseDate(p.PenDate.ToString(), "yyyyMMdd").Value,
                TransactionAmount = p.PenAmount,
                SuspensionStartDate = DateTimeHelper.ParseDate(p.SuspDate.ToString(), "yyyyMMdd"),
                AdjustedDate = DateTimeHelper.ParseDate(p.AdjDate.ToString(), "yyyyMMdd"),
                MinPenaltyThresholdAmount = minthreshAmt,
                SuspendedInd = suspend
            }).ToList();

            // The override row is taken from the calc of this code and number. It is added with
            // SectionCode 0 and TransactionCode 0.
            var ftpcalcRow = ftpCalcs.First(f => f.PenCode == penaltyCode && f.PenNum == penaltyNum);
            // The override row goes after the filtered results and leaves the suspension, adjusted
            // and section-1 amount fields at their defaults.
            section2ReportModels.Add(new ReportFTFDataModel
            {
                Header1Text = title1,
                Header2Text = title2.ToString(),
                WithoutExtReturnDueDate = returnDue,
                WithExtReturnDueDate = extreturnDue,
                ReturnReceivedDate = returnRecv,
                IncomeReturnInd = income,
                FraudulentInd = fraud,
                ComputeThroughDt = computeDt,
                SectionCode = 0,
                TransactionCode = 0,
                TransactionDescription = "Manual Assessment Override",
                TransactionDate = ftpcalcRow.TaxDate,
                TransactionAmount = ftpcalcRow.TaxAmount,
                MinPenaltyThresholdAmount = minthreshAmt,
                SuspendedInd = suspend
            });



            // Section-1 rows come first and section-2 rows follow, with the override row last
            // among them.
            var reportModels = section1ReportModels.Concat(section2ReportModels);

            // Each row is copied into a new model that also carries the link number. OrderBy is
            // stable, so the override row (section 0) comes first, then the monthly rows in input
            // order, then the penalty results in input order.
            return reportModels.Select(r => new ReportFTFDataModel
            {
                ReportLinkNumber = reportLinkNumber,
                AdjustedDate = r.AdjustedDate,
                ComputeThroughDt = r.ComputeThroughDt,
                ConcurrentFTPPenaltyAmount = r.ConcurrentFTPPenaltyAmount,
                FraudulentInd = r.FraudulentInd,
                Header1Text = r.Header1Text,
                Header2Text = r.Header2Text,
                IncomeReturnInd = r.IncomeReturnInd,
                InitialCompPenaltyAmount = r.InitialCompPenaltyAmount,
                InterestBalanceAmount = r.InterestBalanceAmount,
                MinimumPenaltyAmount = r.MinimumPenaltyAmount,
                MinPenaltyThresholdAmount = r.MinPenaltyThresholdAmount,
                MonthlyPenaltyAmount = r.MonthlyPenaltyAmount,
                PenaltyMonthsNum = r.PenaltyMonthsNum,
                PenaltyPeriod = r.PenaltyPeriod,
                PenaltyPeriodDescription = r.PenaltyPeriodDescription,
                PenaltyRate = r.PenaltyRate,
                PreminimumPenaltyAmount = r.PreminimumPenaltyAmount,
                ReturnReceivedDate = r.ReturnReceivedDate,
                SectionCode = r.SectionCode,
                SoftwareReleaseNum = r.SoftwareReleaseNum,
                SuspendedInd = r.SuspendedInd,
                SuspensionStartDate = r.SuspensionStartDate,
                TimestampText = r.TimestampText,
                TotalPenaltyAmount = r.TotalPenaltyAmount,
                TransactionAmount = r.TransactionAmount,
                TransactionCode = r.TransactionCode,
                TransactionDate = r.TransactionDate,
                TransactionDescription = r.TransactionDescription,
                WithExtReturnDueDate = r.WithExtReturnDueDate,
                WithoutExtReturnDueDate = r.WithoutExtReturnDueDate
            }).OrderBy(r => r.SectionCode);
        }
    }

}
