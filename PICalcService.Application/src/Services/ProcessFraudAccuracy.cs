/*
 * Builds the rows and header for a fraud/accuracy penalty report. LoadReportTable takes each
 * distinct penalty code and number pair found in the fraud accuracy records and keeps only pairs
 * that have a report link number. For each kept pair, GenerateReportPenaltyCode collects section 2
 * rows from the fraud accuracy records, section 3 rows from the penalty results and section 0 rows
 * from the accCalcs list. It then gives every row the same header texts and section 2 dates and
 * sorts the rows by section. GetHeader builds the separate header model, and no state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;

namespace PICalcService.Application.Services;

/// <summary>
/// The repositories are used only to look up descriptions by code, and each lookup calls GetAll
/// again.
/// </summary>
public class ProcessFraudAccuracy(
    IRepository<TranCode> tranCodeRepository,
    IRepository<TaxType> taxTypeRepository,
    IRepository<DecPenalty> decPenaltyRepository,
    IRepository<ReportList> reportListRepository
) : IProcessFraudAccuracy
{
    /// <summary>
    /// Supplies the transaction descriptions shown on section 3 rows.
    /// </summary>
    private readonly IRepository<TranCode> _tranCodeRepository = tranCodeRepository;
    /// <summary>
    /// Supplies the tax type description that goes into the second header line.
    /// </summary>
    private readonly IRepository<TaxType> _taxTypeRepository = taxTypeRepository;
    /// <summary>
    /// Supplies the penalty description used as the report title, both in GetHeader and in the
    /// first header line.
    /// </summary>
    private readonly IRepository<DecPenalty> _decPenaltyRepository = decPenaltyRepository;
    private readonly IRepository<ReportList> _reportListRepository = reportListRepository;

    /// <summary>
    /// A pair that is not a key in reportLinkNumberPenCodes adds no rows. The result is the rows of
    /// each kept pair joined in the order the pairs first appear, so an empty fraudAccuracies gives
    /// an empty list.
    /// </summary>
    public IEnumerable<ReportFraudAccuracyDataModel> LoadReportTable(
        IEnumerable<FraudAccuracyDll> fraudAccuracies,
        IDictionary<(int, int), int> reportLinkNumberPenCodes,
        IEnumerable<PenaltyResultDll> penaltyResults,
        IEnumerable<AccCalcModel> accCalcs,
        Module module
    )
    {
        // Distinct compares both tuple members, so records with pairs (10,1), (10,1) and (10,2)
        // give the two pairs (10,1) and (10,2).
        var penaltyCodePenaltyNumberTuples = fraudAccuracies
            .Select(fa => (fa.PenCode, fa.PenNum))
            .Distinct();
        var reports = new List<ReportFraudAccuracyDataModel>();
        foreach (var penaltyCodePenaltyNumberTuple in penaltyCodePenaltyNumberTuples)
        {
            // The dictionary value for the pair is the report link number that is stamped on every
            // row made for that pair.
            if (reportLinkNumberPenCodes.ContainsKey(penaltyCodePenaltyNumberTuple))
            {
                // Each call filters the full input lists again for a single pair, so the work
                // grows with the number of pairs times the size of the inputs.
                reports.AddRange(
                    GenerateReportPenaltyCode(
                        fraudAccuracies,
                        penaltyResults,
                        accCalcs,
                        module,
                        reportLinkNumberPenCodes[penaltyCodePenaltyNumberTuple],
                        penaltyCodePenaltyNumberTuple.PenCode,
                        penaltyCodePenaltyNumberTuple.PenNum
                    )
                );
            }
        }
        return reports;
    }

    /// <summary>
    /// The title is the Description of the first DecPenalty whose Code equals reportCode. First
    /// throws InvalidOperationException when nothing matches, so reportCode must exist in that
    /// repository.
    /// </summary>
    public ReportHeaderModel GetHeader(
        int reportLinkNumber,
        int reportCode,
        DateTime runToDate,
        CalcInfoModel calcInfo
    )
    {
        string reportCodeName = _decPenaltyRepository
            .GetAll()
            .First(r => r.Code == reportCode)
            .Description;
        // Only the link number, the title, runToDate and the footer timestamp change from call to
        // call. ReportDate.ToString() formats with the current culture.
        return new ReportHeaderModel
        {
            ReportLinkNum = reportLinkNumber,
            ReportNum = 1,
            ReportTitleTxt = reportCodeName,
            ModuleNum = 1,
            Header1Text = "", // This is reportID
            Header2Text = "", // This is moduleTaxType
            Header3Text = "", // This is moduleInformation
            RunToDate = runToDate,
            ModuleNettingStatusText = "", // This is moduleNettingStatus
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
            Footer3Text = "Copyright © 2002-2024 Sample Vendor Ltd. www.sample-vendor.example",
            ProductVersionText = "QUAMERA InterestNet 7.2.10"
        };
    }

    // This is equivalent to htFraudAccuracyPenaltyCode
    private IEnumerable<ReportFraudAccuracyDataModel> GenerateReportPenaltyCode(
        IEnumerable<FraudAccuracyDll> fraudAccuracies,
        IEnumerable<PenaltyResultDll> penaltyResults,
        IEnumerable<AccCalcModel> accCalcs,
        Module module,
        int reportLinkNumber,
        int penaltyCode,
        int penaltyNum
    )
    {
        // If either list is empty, no rows are returned, even when accCalcs holds matching rows.
        // When the caller is LoadReportTable, the pair was taken from fraudAccuracies, so at least
        // one section 2 row exists for the First call made later. Each Count() goes through the
        // whole sequence.
        if (
            fraudAccuracies.Count() == 0 // If ResultFraudAccuracy doesnt have any records
            || penaltyResults.Count() == 0 // If ResultPenaltyResult doesnt have any
        )
        {
            return [];
        }
        // Declare the LoadReportTableHeader of the function sp_Rpt_FraudPenalty_WP
        IEnumerable<ReportFraudAccuracyDataModel> reportAllSections =
            [
                // BEGIN SP. sp_Rpt_FraudPenalty_WP_LoadReportTableHeader
                // BEGIN sp_Rpt_FraudPenalty_WP_LoadReportTableSectionTwo
                .. fraudAccuracies
                    .Where(fa => fa.PenCode == penaltyCode && fa.PenNum == penaltyNum)
                    .Select(
                        (fa) =>
                            new ReportFraudAccuracyDataModel
                            {
                                PenaltyCode = fa.PenCode,
                                PenaltyNumber = fa.PenNum,
                                SectionCode = 2,
                                ReturnDueDate = DateTimeHelper.ParseDate(
                                    fa.DueDate.ToString(),
                                    "yyyyMMdd"
                                ),
                                WithExtReturnDueDate = DateTimeHelper.ParseDate(
                                    fa.ExtDate.ToString(),
                                    "yyyyMMdd"
                                ),
                                NoticeDate = DateTimeHelper.ParseDate(
                                    fa.NotDate.ToString(),
                                    "yyyyMMdd"
                                ),
                                ComputeThroughDate = DateTimeHelper.ParseDate(
                                    fa.ThruDate.ToString(),
                                    "yyyyMMdd"
                                ),
                                TaxAssessmentDate = DateTimeHelper.ParseDate(
                                    fa.TaxAssDate.ToString(),
                                    "yyyyMMdd"
                                ),
                                PenaltyRate = fa.Rate,
                                AdjustmentTotalAmount = fa.Tot,
                                TotalTaxAmount = fa.TotTax,
                                ComputedPenaltyAmount = fa.RateComp,
                                PreInterestAmount = fa.IntPre,
                                PostInterestAmount = fa.IntPost,
                                InterestRate = fa.IntRate,
                                CompInterestAmount = fa.IntComp,
                                PenaltyResultAmount = fa.PenRes,
                                TimestampText = "",
                                SoftwareReleaseNum = ""
                            }
                    ),
                // END sp_Rpt_FraudPenalty_WP_loadReportTableSectionTwo
                // BEGIN sp_Rpt_FraudPenalty_WP_LoadReportTableSectionThree
                .. penaltyResults
                    .Where(pr => pr.PenCode == penaltyCode && pr.PenNum == penaltyNum)
                    .Select(pr => new ReportFraudAccuracyDataModel
                    {
                        PenaltyCode = pr.PenCode,
                        PenaltyNumber = pr.PenNum,
                        SectionCode = 3,
                        TransactionCode = pr.Code,
                        TransactionDate = DateTimeHelper.ParseDate(
                            pr.PenDate.ToString(),
                            "yyyyMMdd"
                        ),
                        AssessmentAmount = pr.PenAmount,
                        TransactionDescription = _tranCodeRepository
                            .GetAll()
                            .First(tc => tc.Code == pr.Code)
                            .Desc,
                        SuspensionStartDate = DateTimeHelper.ParseDate(
                            pr.SuspDate.ToString(),
                            "yyyyMMdd"
                        ),
                        AdjustedDate = DateTimeHelper.ParseDate(pr.AdjDate.ToString(), "yyyyMMdd"),
                        TimestampText = "",
                        SoftwareReleaseNum = ""
                    }),
                // END sp_Rpt_FraudPenalty_WP_LoadReportTableSectionThree
                // BEGIN sp_Rpt_FraudPenalty_WP_LoadReportTableSectionZero
                .. accCalcs
                    .Where(ac => ac.PenCode == penaltyCode && ac.PenNum == penaltyNum)
                    .Select(ac => new ReportFraudAccuracyDataModel
                    {
                        PenaltyCode = ac.PenCode,
                        PenaltyNumber = ac.PenNum,
                        SectionCode = 0,
                        TransactionCode = 0,
                        TransactionDate = ac.TaxDate,
                        AssessmentAmount = ac.TaxAmount,
                        TransactionDescription = "Tax Adjustments Subject to Penalty Override",
                        TimestampText = "",
                        SoftwareReleaseNum = ""
                    }),
                // END sp_Rpt_FraudPenalty_WP_LoadReportTableSectionZero
            ];
        // END SP. sp_Rpt_FraudPenalty_WP_LoadReportTableHeader
        // BEGIN LoadReportTable. LoadReportTable from vb6 return all records in reportAllSections.
        // BEGIN GetHeaderInformation
        string title1 = _decPenaltyRepository
            .GetAll()
            .First(dp => dp.Code == penaltyCode)
            .Description;
        // The second header line joins the module id, the tax type description, an optional module
        // description and a zero-padded period. For example, IdNo 7, tax type "Excise", ModDesc
        // "A", TaxYear 5 and TaxMonth 3 give "7 Excise - A Tax Period: 0005/03". An empty ModDesc
        // drops the " - A" part.
        string title2 =
            module.IdNo
            + " "
            + _taxTypeRepository.GetAll().First(tt => tt.Code == module.TaxType).Desc
            + (module.ModDesc.Length > 0 ? " - " + module.ModDesc : "")
            + " Tax Period: "
            + module.TaxYear.ToString().PadLeft(4, '0')
            + "/"
            + module.TaxMonth.ToString().PadLeft(2, '0');
        // The collection expression has already enumerated all three filtered sets, so the section
        // 3 description lookups have already run. The returned query runs lazily, when the caller
        // enumerates it. OrderBy is stable, so the rows come out as section 0, then 2, then 3, and
        // each section keeps its original order. Every row takes its return, extension, notice and
        // compute-through dates from the first section 2 row. TaxAssessmentDate and the amounts
        // stay with each row.
        var reportSection2 = reportAllSections.First(r => r.SectionCode == 2);
        // END GetHeaderInformation

        return reportAllSections
            .OrderBy(report => report.SectionCode)
            .Select(report => new ReportFraudAccuracyDataModel
            {
                ReportLinkNumber = reportLinkNumber,
                PenaltyCode = report.PenaltyCode,
                PenaltyNumber = report.PenaltyNumber,
                SectionCode = report.SectionCode,
                Header1Text = title1,
                Header2Text = title2,
                ReturnDueDate = reportSection2.ReturnDueDate,
                WithExtReturnDueDate = reportSection2.WithExtReturnDueDate,
                NoticeDate = reportSection2.NoticeDate,
                ComputeThroughDate = reportSection2.ComputeThroughDate,
                TaxAssessmentDate = report.TaxAssessmentDate,
                PenaltyRate = report.PenaltyRate,
                AdjustmentTotalAmount = report.AdjustmentTotalAmount,
                TotalTaxAmount = report.TotalTaxAmount,
                ComputedPenaltyAmount = report.ComputedPenaltyAmount,
                PreInterestAmount = report.PreInterestAmount,
                PostInterestAmount = report.PostInterestAmount,
                InterestRate = report.InterestRate,
                CompInterestAmount = report.CompInterestAmount,
                PenaltyResultAmount = report.PenaltyResultAmount,
                TransactionCode = report.TransactionCode,
                TransactionDate = report.TransactionDate,
                AssessmentAmount = report.AssessmentAmount,
                TransactionDescription = report.TransactionDescription,
                SuspensionStartDate = report.SuspensionStartDate,
                AdjustedDate = report.AdjustedDate,
                TimestampText = "",
                SoftwareReleaseNum = ""
            });
    }
}
