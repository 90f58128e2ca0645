/*
 * Turns a PICalcRequest into the InputProcessModel the calculation works from. GetInputProcess
 * first fills CalcInfo from the request's calc info, parsing every date with the month-first
 * DateFormat. It then walks the requested penalty sections in request order. For each section it
 * adds a PenMainModel and, depending on the penalty type looked up from its pen code, either FTP
 * calc, notice and agreement records, an accuracy calc record, or the single EstInd record. Every
 * dependent record carries the same PenCode and PenNum as its PenMainModel, which links it back to
 * that entry.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Constants;
using PICalcService.Core.Enums;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;
using PICalcService.Core.Requests;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
    public class PrepareInputProcess : IPrepareInputProcess
    {
        /// <summary>
        /// Month-first pattern used for every date string in the request; when ParseDate returns
        /// null the value falls back to new DateTime(1, 1, 1), which equals DateTime.MinValue, so
        /// RunToDate's fallback is the same value as the others.
        /// </summary>
        private const string DateFormat = "MM/dd/yyyy";

        public InputProcessModel GetInputProcess(PICalcRequest payload)
        {
            // CalcInfo is built before any penalty records because FTPCalc entries copy its parsed
            // DueDate and RunToDate. DateFrom is the tax year and tax month joined with a slash,
            // year first. A missing TaxAmt becomes 0 and a missing TranCode becomes 300.
            // InterestPenaltyCode must not be null, since it is searched here for "interest" and
            // again below to pick the penalty sections.
            InputProcessModel inputProcess = new()
            {
                CalcInfo = new CalcInfoModel()
                {
                    DateFrom = $"{payload.CalcInfo.TaxYear}/{payload.CalcInfo.TaxMonth}",
                    Server = payload.CalcInfo.Server,
                    TaxId = payload.CalcInfo.Tin,
                    TaxType = $"{payload.CalcInfo.TaxTypeCode}",
                    DueDate = DateTimeHelper.ParseDate(payload.CalcInfo.DueDate, DateFormat) ?? new DateTime(1, 1, 1),
                    ExtendedDueDate = DateTimeHelper.ParseDate(payload.CalcInfo.ExtendedDueDate, DateFormat) ?? new DateTime(1, 1, 1),
                    ReturnReceivedDate = DateTimeHelper.ParseDate(payload.CalcInfo.ReturnReceivedDate, DateFormat) ?? new DateTime(1, 1, 1),
                    ReportDate = DateTimeHelper.ParseDate(payload.CalcInfo.ReportDate, DateFormat) ?? new DateTime(1, 1, 1),
                    RunToDate = DateTimeHelper.ParseDate(payload.CalcInfo.RunToDate, DateFormat) ?? DateTime.MinValue,
                    TaxAmount = payload.CalcInfo.TaxAmt ?? 0,
                    TaxDate = DateTimeHelper.ParseDate(payload.CalcInfo.EffectiveDate, DateFormat) ?? new DateTime(1, 1, 1),
                    TransactionCode = payload.CalcInfo.TranCode ?? 300,
                    RunInterest = payload.CalcInfo.InterestPenaltyCode.Contains("interest"),
                    Seid = payload.SEID ?? string.Empty,
                    TypeOfResponse = (TypeOfResponse)payload.CalcInfo.ReturnOption!,
                    UseTranscript = payload.CalcInfo.UseTranscript == 1,
                }
            };

            // All four lists start empty and stay empty when no section matches. EstInd stays null
            // unless a section that is neither FTPCalc nor AccCalc is processed while EstInd_Calc
            // is present.
            inputProcess.PenMains = new List<PenMainModel>();
            inputProcess.FTPCalcs = new List<FTPCalcModel>();
            inputProcess.FTPNotices = new List<FTPNoticeModel>();
            inputProcess.FTPAgreements = new List<FTPAgreementsModel>();
            inputProcess.AccCalcs = new List<AccCalcModel>();
            inputProcess.EstInd = null;

            // Set InputProcessModel to compute for penalties
            Dictionary<int, int> penCodes = new();

            // Only PenMain entries whose PenSection appears in InterestPenaltyCode are processed,
            // in request order; when PenMain is null the whole chain is skipped.
            payload.PenMain?.Where(f => payload.CalcInfo.InterestPenaltyCode.Contains(f.PenSection))
                .ToList()
                .ForEach(p =>
                {
                    // Increment PenNum according to identical PenCode from request
                    int penCode = PenCodesConstants.PenCodes[p.PenSection];
                    // penCodes counts the processed sections per pen code, so PenNum is a 1-based
                    // ordinal within that code: two sections with the same pen code get PenNum 1
                    // and then 2, while a section with another code starts again at 1.
                    if (penCodes.ContainsKey(penCode))
                    {
                        penCodes[penCode]++;
                    }
                    else
                    {
                        penCodes[penCode] = 1;
                    }

                    // The penalty type decides both where the amounts below come from and which
                    // dependent record is built after the PenMainModel.
                    PenaltyType penType = PenCodesConstants.GetPenaltyType(penCode);

                    // All four start at zero so each type overwrites only the amounts it supplies;
                    // FTPCalc leaves the frozen refund and non-penalized adjustment at zero.
                    double previouslyAssessedPenaltyAmount = 0d;
                    double subjectPenaltyAmt = 0d;
                    double totalFrozenRefundAmt = 0d;
                    double adjustmentNotPenalizedAmt = 0d;

                    // FTPCalc sections need a matching FTP_Calc entry and AccCalc sections a matching
                    // Acc_Calc entry. First throws when none exists.
                    if (penType == PenaltyType.FTPCalc)
                    {
                        // When several FTP_Calc entries share this PenSection, only the first is
                        // read, here and again when the FTPCalcModel is built.
                        var ftpCalcPayload = payload.FTP_Calc.First(f => f.PenSection == p.PenSection);

                        previouslyAssessedPenaltyAmount = ftpCalcPayload.PreviouslyAssessedPenaltyAmount;
                        subjectPenaltyAmt = ftpCalcPayload.AssessmentAmount ?? 0d;
                    }
                    else if (penType == PenaltyType.AccCalc)
                    {
                        var accCalcPayload = payload.Acc_Calc.First(f => f.PenSection == p.PenSection);

                        previouslyAssessedPenaltyAmount = accCalcPayload.PreviouslyAssessedPenaltyAmount;
                        subjectPenaltyAmt = accCalcPayload.AssessmentAmount ?? 0d;
                        // Only AccCalc sections supply the frozen refund and non-penalized
                        // adjustment amounts; missing values count as zero.
                        totalFrozenRefundAmt = accCalcPayload.TotalFrozenRefundAmt ?? 0d;
                        adjustmentNotPenalizedAmt = accCalcPayload.AdjustmentNotPenalizedAmt ?? 0d;
                    }
                    else
                    {
                        // PreBSM case
                        previouslyAssessedPenaltyAmount = payload.EstInd_Calc?.PreviouslyAssessedPenaltyAmount ?? 0d;
                        // Other penalty types read only the previously assessed amount from
                        // EstInd_Calc, 0 without one; the subject amount stays zero.
                        subjectPenaltyAmt = 0d; // Hard coded at zero
                    }

                    // The PenMainModel is added before its dependent records, and its PenNum is
                    // read after this section's increment, so it matches the PenNum stamped on
                    // those records.
                    inputProcess.PenMains.Add(new PenMainModel
                    {
                        PenSection = p.PenSection,
                        PenCode = penCode,
                        PenNum = penCodes[penCode],
                        PenaltyType = penType,
                        SubjectPenaltyAmt = subjectPenaltyAmt,
                        PreviouslyAssessedAmount = previouslyAssessedPenaltyAmount,
                        TotalFrozenRefundAmt = totalFrozenRefundAmt,
                        AdjustmentNotPenalizedAmt = adjustmentNotPenalizedAmt
                    });

                    if (penType == PenaltyType.FTPCalc)
                    {
                        var ftpCalcPayload = payload.FTP_Calc.First(f => f.PenSection == p.PenSection);
                        if (ftpCalcPayload is not null)
                        {
                            // The return due date and run-to date come from the already parsed
                            // CalcInfo, not from the FTP_Calc entry, so every FTPCalcModel shares
                            // them.
                            inputProcess.FTPCalcs.Add(new FTPCalcModel
                            {
                                PenCode = penCode,
                                PenNum = penCodes[penCode],
                                Instagr = ftpCalcPayload.Instagr == 1,
                                Fraud = ftpCalcPayload.Fraud == 1,
                                Incret = ftpCalcPayload.Incret == 1,
                                TaxAmount = ftpCalcPayload.AssessmentAmount ?? 0,
                                TaxDate = DateTimeHelper.ParseDate(ftpCalcPayload.AssessmentDate, DateFormat) ?? new DateTime(1, 1, 1),
                                BankAgr = ftpCalcPayload.BankAgr == 1,
                                ReturnDueDate = inputProcess.CalcInfo.DueDate,
                                RunToDate = inputProcess.CalcInfo.RunToDate
                            });
                        }

                        // Repeat structs if necessary
                        payload.FTP_Not.Where(f => f.PenSection == p.PenSection)
                            .ToList()
                            .ForEach(ftpNotice =>
                            {
                                // Every FTP_Not entry with this PenSection becomes a notice under
                                // the same PenCode and PenNum, so a penalty can have any number of
                                // notices, including none; FTP_Not must be non-null here because
                                // Where is called on it directly.
                                inputProcess.FTPNotices.Add(new FTPNoticeModel
                                {
                                    PenCode = penCode,
                                    PenNum = penCodes[penCode],
                                    AssesmentDate = DateTimeHelper.ParseDate(ftpNotice.AssessmentDate, DateFormat) ?? new DateTime(1, 1, 1),
                                    Levy = ftpNotice.LevyInd == 1,
                                    Jeopardy = ftpNotice.JeopardyInd == 1,
                                    TotalAmount = ftpNotice.TotalAmount ?? 0,
                                });
                            });

                        // Repeat structs if necessary
                        payload.FTP_Agreements.Where(f => f.PenSection == p.PenSection)
                            .ToList()
                            .ForEach(ftpAgreement =>
                            {
                                // Agreements follow the same pattern as notices; a missing
                                // PenaltyTypeCd becomes 1, and unparsed start or end dates fall
                                // back to DateTime.MinValue.
                                inputProcess.FTPAgreements.Add(new FTPAgreementsModel
                                {
                                    PenCode = penCode,
                                    PenNum = penCodes[penCode],
                                    PenaltyTypeCode = ftpAgreement.PenaltyTypeCd ?? 1,
                                    StartDate = DateTimeHelper.ParseDate(ftpAgreement.StartDate, DateFormat) ?? new DateTime(1, 1, 1),
                                    EndDate = DateTimeHelper.ParseDate(ftpAgreement.EndDate, DateFormat) ?? new DateTime(1, 1, 1)
                                });
                            });
                    }
                    else if (penType == PenaltyType.AccCalc)
                    {
                        var accCalcPayload = payload.Acc_Calc.First(f => f.PenSection == p.PenSection);
                        if (accCalcPayload is not null)
                        {
                            inputProcess.AccCalcs.Add(new AccCalcModel
                            {
                                PenCode = penCode,
                                PenNum = penCodes[penCode],
                                PenRate = accCalcPayload.PenRate ?? 0,
                                TaxAmount = accCalcPayload.AssessmentAmount ?? 0,
                                TaxDate = DateTimeHelper.ParseDate(accCalcPayload.AssessmentDate, DateFormat) ?? new DateTime(1, 1, 1)
                            });
                        }
                    }
                    else if (payload.EstInd_Calc != null)
                    {
                        // EstInd is a single record, so when several sections of this type are
                        // processed the last one replaces the earlier ones; without EstInd_Calc no
                        // record is made, though the PenMainModel was still added.
                        inputProcess.EstInd = new EstIndCalcModel
                        {
                            PenCode = penCode,
                            CurrentYearTaxAmount = payload.EstInd_Calc.CurrentTaxYear ?? 0,
                            PriorYearReturn = payload.EstInd_Calc.PriorYearReturn == 1,
                            PriorYearTaxAmount = payload.EstInd_Calc.PriorYearTaxAmount ?? 0
                        };
                    }
                });

            return inputProcess;
        }
    }
}
