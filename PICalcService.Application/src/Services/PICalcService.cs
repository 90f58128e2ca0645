/*
 * Runs one penalty and interest calculation request from start to finish and turns the outcome
 * into an HTTP-style Response. Process formats and validates the tax id, maps the input to a
 * request for the IRS processing step, and loads module and transcript data from that step's exit
 * code and output file. It then runs penalties, appends the penalty and adjustment transactions,
 * and runs interest only when asked. A Summary request returns at that point; any other type goes
 * on to number each penalty for report linking, build report rows, headers and PDFs, and hand
 * everything to GetResponse. The order matters: transactions must be added before interest runs,
 * and link numbers must exist before the reports and headers are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Converters;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Enums;
using PICalcService.Core.Exceptions;
using PICalcService.Core.Extensions;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using PICalcService.GenerateReports;
using PICalcService.Application.Mappings;
using PICalcService.Application.Validators;
using System.Net;

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Holds only readonly collaborators set in the constructor, and Process works entirely on
    /// locals and its argument, so no per-request state is kept on the instance between calls.
    /// </summary>
    public class PICalcService : IPICalcService
    {
        /// <summary>
        /// Read in two places: Process uses it to pick the tax id format, and the request mapper
        /// receives it for its own lookups.
        /// </summary>
        private readonly IRepository<TaxType> _taxTypeRepository;
        /// <summary>
        /// Used here only as an argument to the request mapper.
        /// </summary>
        private readonly IRepository<Server> _serverRepository;
        /// <summary>
        /// Turns the IRS step's exit code and output file into the module and transcript lists that
        /// the penalty, interest and report steps read.
        /// </summary>
        private readonly IProcessQUAMERAGetData _processQUAMERAGetData;
        /// <summary>
        /// Produces the exit code and output file that the data fetch reads next.
        /// </summary>
        private readonly IProcessIRSService _processIRSService;
        /// <summary>
        /// Called only when the request sets RunInterest.
        /// </summary>
        private readonly IProcessInterestComputations _processInterestComputation;
        /// <summary>
        /// Called for every request that passes validation, before interest, because interest needs
        /// the penalty results.
        /// </summary>
        private readonly IProcessPenalties _processPenalties;
        /// <summary>
        /// Used for both RunReports and GetHeaders, and only for response types other than Summary.
        /// </summary>
        private readonly IProcessReports _processReports;
        /// <summary>
        /// Builds the PDF bytes from DataTables made by the converter classes.
        /// </summary>
        private readonly IGenerateReportsService _generateReports;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing one shows up only
        /// when its first use throws.
        /// </summary>
        public PICalcService(IProcessIRSService processIRSService,
                             IRepository<TaxType> taxTypeRepository,
                             IRepository<Server> serverRepository,
                             IProcessQUAMERAGetData processQUAMERAGetData,
                             IProcessInterestComputations processInterestComputations,
                             IProcessPenalties processPenalties,
                             IProcessReports processReports,
                             IGenerateReportsService generateReports)
        {
            _processIRSService = processIRSService;
            _taxTypeRepository = taxTypeRepository;
            _serverRepository = serverRepository;
            _processQUAMERAGetData = processQUAMERAGetData;
            _processInterestComputation = processInterestComputations;
            _processPenalties = processPenalties;
            _processReports = processReports;
            _generateReports = generateReports;
        }

        /// <summary>
        /// Returns a Response in every handled case: 200 with data on success, 400 or 500 with the
        /// exception message otherwise. The TaxId field of the request's CalcInfo is overwritten
        /// with the dashed form during the call.
        /// </summary>
        public async Task<Response> Process(InputProcessModel inputProcess)
        {
            // The try wraps every step, including report and PDF building, so a
            // ProcessModuleException from any collaborator call inside becomes a 500 response.
            try
            {
                // Its settings UseTranscript, RunInterest and ReportDate decide which of the steps
                // below run and how their results are dated.
                var calcInfoModel = inputProcess.CalcInfo;

                // The tax type is looked up by jurisdiction code 1 and the numeric form of
                // TaxType; if none matches, FirstOrDefault returns null and reading DefIntTbl
                // throws a NullReferenceException, which neither catch below handles. A table
                // value of 1001 formats the id as 2 digits, a dash, then the rest, so "123456789"
                // becomes "12-3456789"; any other value gives 3-2-rest, so "123456789" becomes
                // "123-45-6789". TaxId must be at least 2 or 5 characters long for the chosen
                // form, or Substring throws.
                calcInfoModel.TaxId = _taxTypeRepository.GetAll().FirstOrDefault(tt => tt.JurCD == 1 && tt.Code.Equals(Convert.ToInt32(calcInfoModel.TaxType))).DefIntTbl == 1001
                                      ? $"{calcInfoModel.TaxId.Substring(0, 2)}-{calcInfoModel.TaxId.Substring(2)}"
                                      : $"{calcInfoModel.TaxId.Substring(0, 3)}-{calcInfoModel.TaxId.Substring(3, 2)}-{calcInfoModel.TaxId.Substring(5)}";

                // Validation runs on the id already formatted with dashes, so its rules see the
                // dashed form and not the raw input.
                PICalcRequestValidator.Validate(calcInfoModel);

                // The mapper works from the already validated, dashed model and is handed both
                // repositories for its own lookups.
                var request = ProcessIRSRequestMapper.ConvertToProcessIRSRequest(calcInfoModel, _taxTypeRepository, _serverRepository);
                // Neither value is checked here; both pass unchanged to the data fetch, which
                // decides what the exit code means.
                var (exitCode, outputFile) = _processIRSService.Process(request);

                // This is the only awaited call; all later steps run synchronously after it
                // completes.
                var modules = await _processQUAMERAGetData.QUAMERAGetData(exitCode, outputFile);
                // The copy is taken before the transcript lists may be emptied below, so the
                // penalty run always gets the full fetched data while interest and reports use the
                // possibly emptied modules.
                var modulesDeepCopy = modules.DeepCopy();

                // When the transcript is not used, every transcript list is replaced with an empty
                // one. Only the module list is kept, since the code below reads its first entry.
                if (!calcInfoModel.UseTranscript)
                {
                    modules.Abstracts = new List<Abstract>();
                    modules.Liabilities = new List<Liability>();
                    modules.MFStats = new List<MFStat>();
                    modules.ModVals = new List<ModVal>();
                    modules.Notices = new List<Notice>();
                    modules.RetAbstracts = new List<RetAbstract>();
                    modules.StateReds = new List<StateRed>();
                    modules.Statuses = new List<Status>();
                    modules.TinVals = new List<TinVal>();
                    // Emptying Trans means AddTransactions later sees no existing transactions, so
                    // with UseTranscript off the first penalty transaction gets TxnNo 2 and RefNo
                    // 20.
                    modules.Trans = new List<Tran>();
                    modules.TranVals = new List<TranVal>();
                }

                // Penalties run on the untouched copy and receive the whole input, including
                // PenMains; the estimated indicators returned here are used only by the report
                // run.
                var (responsePenalties, estInds) = _processPenalties.RunComputations(modulesDeepCopy, inputProcess);

                // Penalty results and the user's tax adjustment are appended as new transactions
                // before interest is computed, so the interest run sees them. Modules must hold at
                // least one entry, or First throws.
                modules.Trans = AddTransactions(modules.Trans, responsePenalties.Results, calcInfoModel, modules.Modules.First().ModNo);

                // Without RunInterest the interest response stays null; the later response
                // builders check for this and then add no underint or overint rows.
                ResponseINCalc responseInCalc = calcInfoModel.RunInterest
                    ? _processInterestComputation.RunComputations(modules, calcInfoModel, responsePenalties.Results)
                    : default;

                // TypeOfResponse is read through inputProcess rather than the local model. Any
                // value other than Summary builds reports, and of those only ReportTables also
                // returns PDF bytes.
                var typeOfResponse = inputProcess.CalcInfo.TypeOfResponse;

                // A basic response stops here and skips link numbering and report building.
                if (typeOfResponse == TypeOfResponse.Summary)
                {
                    // Returns before the reports collaborator or PDF generation is called;
                    // responseInCalc may still be null here.
                    return GetResponseBase(responseInCalc, inputProcess, responsePenalties.Results);
                }

                // Each penalty gets a report link number keyed by (PenCode, PenNum), counting up
                // from 2, so with three penalties the numbers are 2, 3 and 4. Number 1 is never
                // given out here. Two results with the same key make Add throw an
                // ArgumentException.
                var reportLinkNumberPenCodes = new Dictionary<(int, int), int>();
                // Starts at 1 and is incremented before each use, which is why the first number
                // handed out is 2.
                var reportLinkNumber = 1;
                // The enumeration order of Results fixes the numbering, so the same order must be
                // kept wherever these numbers are matched against report rows and headers.
                foreach (var item in responsePenalties.Results)
                {
                    reportLinkNumber++;
                    // The key is a value tuple, so two entries are equal only when both PenCode
                    // and PenNum match.
                    reportLinkNumberPenCodes.Add((item.PenCode, item.PenNum), reportLinkNumber);
                }

                // The report run gets the possibly emptied modules, the map of link numbers and
                // the estimated indicators from the penalty run; responseInCalc is null when
                // interest was not run.
                var reportData = _processReports.RunReports(responseInCalc, modules, reportLinkNumberPenCodes, responsePenalties, inputProcess, calcInfoModel.ReportDate, estInds);

                // Headers are built from the same link number map, so a header's ReportLinkNum
                // matches the ReportLinkNumber on the rows it describes; the fraud header filter
                // below relies on this.
                var headers = _processReports.GetHeaders(modules, responsePenalties, reportLinkNumberPenCodes, inputProcess, calcInfoModel.ReportDate);

                // The activity summary PDF is built when interest was run (its header, report 490,
                // is then in the list), and the fraud and accuracy PDF when there are fraud and
                // accuracy rows, over the headers of their link numbers; otherwise each stays null.
                var activitySummaryHeader = headers.FirstOrDefault(h => h.ReportNum == 490);
                // If several headers carry report number 490, FirstOrDefault takes the first one
                // found. Both the rows and the header are turned into DataTables before PDF
                // generation.
                byte[] pdfReportActivitySummary = activitySummaryHeader == null ? null
                    : _generateReports.GenerateReportActivitySummary(Report490ToDataTable.DataToDataTable(reportData.Report490), Report490ToDataTable.HeaderToDataTable(activitySummaryHeader));
                // FraudAccuracy must be a non-null sequence here, since Any is called on it
                // directly. The header set passed along holds every header whose link number
                // appears on at least one fraud row.
                byte[] pdfReportFraudAccuracy = !reportData.FraudAccuracy.Any() ? null
                    : _generateReports.GenerateReportFraudAccuracy(FraudAccuracyDataModelToDataTable.DataToDataTable(reportData.FraudAccuracy),
                        FraudAccuracyDataModelToDataTable.HeaderToDataTable(headers.Where(h => reportData.FraudAccuracy.Any(f => f.ReportLinkNumber == h.ReportLinkNum))));

                // The link number map is passed through so GetResponse can split FTP rows by
                // penalty code.
                return GetResponse(typeOfResponse, responseInCalc, reportData, inputProcess, responsePenalties.Results, headers, pdfReportActivitySummary, pdfReportFraudAccuracy, reportLinkNumberPenCodes);

            }
            catch (PICalcRequestValidationException ex)
            {
                // Validation failures become a 400 response and module failures a 500 response;
                // any other exception escapes to the caller.
                return new Response { Code = HttpStatusCode.BadRequest, ErrorMessage = ex.Message };
            }
            catch (ProcessModuleException ex)
            {
                // The message of either caught exception is copied into ErrorMessage as it stands.
                return new Response { Code = HttpStatusCode.InternalServerError, ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Returns the transcript transactions with one added transaction per penalty result, then
        /// one for the user's tax adjustment as the final entry. New numbers go on from the highest
        /// existing TxnNo, and RefNo is always ten times TxnNo.
        /// </summary>
        private IEnumerable<Tran> AddTransactions(IEnumerable<Tran> transcripts, IEnumerable<PenaltyResultDll> penaltyResults, CalcInfoModel model, int modNo)
        {
            // ToList copies the sequence into a new list, so the caller's list is not changed,
            // though the existing Tran objects are the same instances.
            var trans = transcripts.ToList();

            // With no existing transactions the counter starts at 1, so the first added number is
            // 2; otherwise it is the highest existing TxnNo plus one, e.g. a maximum of 7 gives 8
            // and RefNo 80.
            var lastTxnNo = trans.Count() == 0 ? 1 : trans.Max(t => t.TxnNo);

            // Each penalty becomes a TranType 40 transaction with its own parsed dates. Every
            // added transaction is marked Added and Excluded with SuspCode 100 and DataSrc 2. For
            // example, with a highest TxnNo of 7 and two penalties, the penalties get 8 and 9 and
            // the adjustment gets 10 with RefNo 100.
            foreach (var item in penaltyResults)
            {
                // Incremented before use, so no new number ever equals an existing one.
                lastTxnNo++;
                // Penalty dates arrive as yyyyMMdd numbers; a date that cannot be parsed is stored
                // as DateTime.MinValue, not left empty.
                trans.Add(new Tran
                {
                    ModNo = modNo,
                    TxnNo = lastTxnNo,
                    RefNo = lastTxnNo * 10,
                    Code = item.Code,
                    Date = DateTimeHelper.ParseDate(item.PenDate.ToString(), "yyyyMMdd") ?? DateTime.MinValue,
                    Amount = item.PenAmount,
                    AdjDate = DateTimeHelper.ParseDate(item.AdjDate.ToString(), "yyyyMMdd") ?? DateTime.MinValue,
                    SuspDate = DateTimeHelper.ParseDate(item.SuspDate.ToString(), "yyyyMMdd") ?? DateTime.MinValue,
                    TranType = 40,
                    Excluded = true,
                    ExcludeCode = 0,
                    ReduceGATT = 0,
                    SuspCode = 100,
                    Comment = "",
                    AbbrComment = "",
                    Added = true,
                    CancelTxnNo = 0,
                    XRefTaxId = "",
                    XRefYear = 0,
                    XRefMo = 0,
                    XRefTaxType = 0,
                    XRecTxnNo = 0,
                    DataSrc = 2,
                    StateExpDate = DateTime.MinValue
                });
            }

            // The adjustment is always added, even with no penalty results, and it takes the
            // number after the last penalty.
            lastTxnNo++;
            // The adjustment is a TranType 10 transaction dated on the report date, with TaxDate
            // as its adjustment date and TaxAmount as its amount. GetMainAddedResponse reports
            // these same values for its adjustment row.
            trans.Add(new Tran
            {
                ModNo = modNo,
                TxnNo = lastTxnNo,
                RefNo = lastTxnNo * 10,
                Code = model.TransactionCode,
                Date = model.ReportDate,
                Amount = model.TaxAmount,
                AdjDate = model.TaxDate,
                SuspDate = DateTime.MinValue,
                TranType = 10,
                Excluded = true,
                ExcludeCode = 0,
                ReduceGATT = 0,
                SuspCode = 100,
                Comment = "",
                AbbrComment = "",
                Added = true,
                CancelTxnNo = 0,
                XRefTaxId = "",
                XRefYear = 0,
                XRefMo = 0,
                XRefTaxType = 0,
                XRecTxnNo = 0,
                DataSrc = 2,
                StateExpDate = DateTime.MinValue
            });

            // The full list is returned and becomes modules.Trans in Process, so the interest and
            // report steps see both the original and the added transactions.
            return trans;
        }

        /// <summary>
        /// Builds the summary rows and the added-transaction rows that both response types share.
        /// The adjustment always comes first in the added list, then one row pair per penalty, then
        /// the interest rows when interest was run.
        /// </summary>
        private (IEnumerable<MainResponse>, IEnumerable<AddedTxnsResponse>) GetMainAddedResponse(ResponseINCalc responseINCalc,
                                                                          InputProcessModel inputProcess,
                                                                          IEnumerable<PenaltyResultDll> penaltyResults)
        {
            // Holds one row per penalty and, when interest ran, the underint and overint rows; the
            // adjustment appears only in the added list.
            var mainResponse = new List<MainResponse>();
            // Holds rows in the same order AddTransactions used: adjustment first, then penalties,
            // then interest.
            var addedResponse = new List<AddedTxnsResponse>();

            // In this method the model supplies only TransactionCode, TaxAmount, ReportDate and
            // TaxDate.
            var model = inputProcess.CalcInfo;
            // Dates are written with the MM/dd/yyyy pattern; in .NET the slash in such a pattern
            // is the current culture's date separator, so the output follows the culture of the
            // running thread.
            addedResponse.Add(new AddedTxnsResponse
            {
                ResultId = "adjustment",
                TransactionCode = model.TransactionCode,
                TaxPenaltyAmount = model.TaxAmount,
                TransactionDate = model.ReportDate.ToString("MM/dd/yyyy"),
                SuspensionStartDate = "",
                AdjustmentSuspensionEndDate = model.TaxDate.ToString("MM/dd/yyyy"),
            });

            // Runs in the same order as the penalty results used for link numbering and added
            // transactions, so rows line up across the response.
            foreach (var penaltyResult in penaltyResults)
            {
                PenMainModel penMain;
                // For PenCode 101002 the match is on the code alone, so the first PenMain with
                // that code is used whatever its PenNum; every other code must match both code and
                // number. If nothing matches, First throws InvalidOperationException, which
                // neither catch in Process handles.
                if (penaltyResult.PenCode == 101002)
                {
                    penMain = inputProcess.PenMains.First(pm => pm.PenCode == penaltyResult.PenCode);
                }
                else
                {
                    penMain = inputProcess.PenMains.First(pm => pm.PenCode == penaltyResult.PenCode && pm.PenNum == penaltyResult.PenNum);
                }

                // InterestPenaltyAmt comes from the computed result, while the subject, previously
                // assessed, not-penalized and frozen refund amounts are copied from the matching
                // input PenMain.
                mainResponse.Add(new MainResponse
                {
                    ResultId = penMain.PenSection,
                    InterestPenaltyAmt = penaltyResult.PenAmount,
                    SubjectPenaltyAmt = penMain.SubjectPenaltyAmt,
                    PreviouslyAssessedPenaltyAmt = penMain.PreviouslyAssessedAmount,
                    AdjustmentNotPenalizedAmt = penMain.AdjustmentNotPenalizedAmt,
                    TotalFrozenRefundAmt = penMain.TotalFrozenRefundAmt
                });

                // A date that cannot be parsed becomes null here through the null-conditional
                // call, whereas AddTransactions stores DateTime.MinValue for the same input.
                addedResponse.Add(new AddedTxnsResponse
                {
                    ResultId = penMain.PenSection,
                    TransactionCode = penaltyResult.Code,
                    TaxPenaltyAmount = penaltyResult.PenAmount,
                    TransactionDate = DateTimeHelper.ParseDate(penaltyResult.PenDate.ToString(), "yyyyMMdd")?.ToString("MM/dd/yyyy"),
                    SuspensionStartDate = DateTimeHelper.ParseDate(penaltyResult.SuspDate.ToString(), "yyyyMMdd")?.ToString("MM/dd/yyyy"),
                    AdjustmentSuspensionEndDate = DateTimeHelper.ParseDate(penaltyResult.AdjDate.ToString(), "yyyyMMdd")?.ToString("MM/dd/yyyy")
                });
            }

            // Null whenever RunInterest was false, in which case no underint or overint rows are
            // added to either list.
            if (responseINCalc != null)
            {
                // Only the first QSumOut entry is read; an empty list makes First throw.
                var responseQSum = responseINCalc.QSumOut.First();

                // Each interest amount is the R value minus the matching T value, rounded to 2
                // decimals; e.g. R901 = 150.456 and T901 = 100.00 give 50.46. Math.Round defaults
                // to banker's rounding, so a midpoint goes to the even digit.
                mainResponse.Add(new MainResponse { ResultId = "underint", InterestPenaltyAmt = Math.Round(responseQSum.R901 - responseQSum.T901, 2), SubjectPenaltyAmt = 0, PreviouslyAssessedPenaltyAmt = 0 });
                // The over-interest amount follows the same rule as the under-interest row, using
                // R902 minus T902.
                mainResponse.Add(new MainResponse { ResultId = "overint", InterestPenaltyAmt = Math.Round(responseQSum.R902 - responseQSum.T902, 2), SubjectPenaltyAmt = 0, PreviouslyAssessedPenaltyAmt = 0 });

                // The under and over interest rows use fixed transaction codes 340 and 772 and are
                // dated on the report date.
                addedResponse.Add(new AddedTxnsResponse { ResultId = "underint", TransactionCode = 340, TaxPenaltyAmount = Math.Round(responseQSum.R901 - responseQSum.T901, 2), TransactionDate = model.ReportDate.ToString("MM/dd/yyyy"), SuspensionStartDate = "", AdjustmentSuspensionEndDate = "" });
                // The added rows recompute the same rounded differences as the main rows, so their
                // amounts always agree.
                addedResponse.Add(new AddedTxnsResponse { ResultId = "overint", TransactionCode = 772, TaxPenaltyAmount = Math.Round(responseQSum.R902 - responseQSum.T902, 2), TransactionDate = model.ReportDate.ToString("MM/dd/yyyy"), SuspensionStartDate = "", AdjustmentSuspensionEndDate = "" });
            }

            // Both lists are returned as materialized Lists, so unlike the report projections in
            // GetResponse they are built once.
            return (mainResponse, addedResponse);
        }


        /// <summary>
        /// The basic response carries the summary and added transactions only, with every report
        /// list empty.
        /// </summary>
        private Response GetResponseBase(ResponseINCalc responseINCalc,
                                         InputProcessModel inputProcess,
                                         IEnumerable<PenaltyResultDll> penaltyResults)
        {
            // Shares the same row-building logic as the full response, so a Summary request
            // returns the same main and added rows a full request would.
            var (mainResponse, addedResponse) = GetMainAddedResponse(responseINCalc, inputProcess, penaltyResults);

            // Only the five listed DataResponse properties are set; the report row lists used by
            // the full response are not assigned here.
            return new Response
            {
                Code = HttpStatusCode.OK,
                Data = new DataResponse
                {
                    MainResponse = mainResponse,
                    AddedTxns = addedResponse,
                    Reports = new List<ReportsResponse>(),
                    ReportHeaders = new List<ReportHeaderResponse>(),
                    Report490Data = new List<Report490DataResponse>()
                }
            };
        }

        /// <summary>
        /// The full response adds the report headers and the detailed report rows. A null or
        /// DateTime.MinValue date becomes an empty string, and dates are written as MM/dd/yyyy.
        /// </summary>
        private Response GetResponse(TypeOfResponse typeOfResponse,
                                     ResponseINCalc responseINCalc,
                                     ReportsDataModel report,
                                     InputProcessModel inputProcess,
                                     IEnumerable<PenaltyResultDll> penaltyResults,
                                     IEnumerable<ReportHeaderModel> reportHeaders,
                                     byte[] pdfReportActivitySummary,
                                     byte[] pdfReportFraudAccuracy,
                                     Dictionary<(int, int), int> reportLinkNumberPenCodes)
        {
            // FTP rows are split into two lists by link number. A2 takes rows whose
            // ReportLinkNumber equals the number given to key (100002, 1) and A3 those for
            // (100003, 1); a key that is absent gives an empty list. With results (100002,1) then
            // (100003,1), A2 gets rows linked to 2 and A3 rows linked to 3. Estimated indicator
            // dates use ToShortDateString, which follows the current culture and does not blank
            // out DateTime.MinValue.
            var (mainResponse, addedResponse) = GetMainAddedResponse(responseINCalc, inputProcess, penaltyResults);

            // Stays empty for every response type except ReportTables.
            var responseReports = new List<ReportsResponse>();

            // PDF entries are added only for ReportTables, and the fraud entry only when its
            // bytes are not null.
            if (typeOfResponse == TypeOfResponse.ReportTables)
            {
                // The interest entry is added whatever its bytes hold, so its Report is null when
                // interest was not run and no report 490 header existed.
                responseReports.Add(new ReportsResponse
                {
                    ResultId = "interest",
                    Report = pdfReportActivitySummary
                });

                if (pdfReportFraudAccuracy != null)
                {
                    responseReports.Add(new ReportsResponse
                    {
                        ResultId = "fraud",
                        Report = pdfReportFraudAccuracy
                    });
                }
            }

            // The Select projections are lazy, so the mapping runs each time the caller enumerates
            // the lists.
            return new Response
            {
                Code = HttpStatusCode.OK,
                Data = new DataResponse
                {
                    MainResponse = mainResponse,
                    AddedTxns = addedResponse,
                    Reports = responseReports,
                    ReportHeaders = reportHeaders.Select(r => new ReportHeaderResponse(r)),
                    Report490Data = report.Report490.Select(r => new Report490DataResponse
                    {
                        TransactionDate = r.TransactionDate != null && r.TransactionDate != DateTime.MinValue ? r.TransactionDate.Value.ToString("MM/dd/yyyy") : string.Empty,
                        SuspensionDate = r.SuspensionDate != null && r.SuspensionDate != DateTime.MinValue ? r.SuspensionDate.Value.ToString("MM/dd/yyyy") : string.Empty,
                        AdjustmentDate = r.AdjustmentDate != null && r.AdjustmentDate != DateTime.MinValue ? r.AdjustmentDate.Value.ToString("MM/dd/yyyy") : string.Empty,
                        TransactionDescription = r.TransactionDescription,
                        SuspensionAmount = r.SuspensionAmount,
                        PrincipalAmount = r.PrincipalAmount,
                        BalanceAmount = r.BalanceAmount,
                        ReferenceNumber = r.ReferenceNumber,
                        StartDate = r.StartDate != null && r.StartDate != DateTime.MinValue ? r.StartDate.Value.ToString("MM/dd/yyyy") : string.Empty,
                        EndDate = r.EndDate != null && r.EndDate != DateTime.MinValue ? r.EndDate.Value.ToString("MM/dd/yyyy") : string.Empty,
                        InterestComputedOnAmount = r.InterestComputedOnAmount,
                        InterestFactorAmount = r.InterestFactorAmount,
                        ComputedInterestAmount = r.ComputedInterestAmount,
                        AbbreviatedCommentText = r.AbbreviatedCommentText,
                        CommentText = r.CommentText,
                        XRefInfoText = r.XRefInfoText,
                        SectionCode = r.SectionCode,
                        SortCode = r.SortCode,
                        PrintBalanceInd = r.PrintBalanceInd,
                        InterestEffectiveDate = r.InterestEffectiveDate != DateTime.MinValue ? r.InterestEffectiveDate.ToString("MM/dd/yyyy") : string.Empty,
                        ReportLinkNumber = r.ReportLinkNumber
                    }),

                    ReportFTFA1Data = report.FTFs.Select(r => new ReportFTFDataResponse
                    {
                        AdjustedDate = r.AdjustedDate != null && r.AdjustedDate != DateTime.MinValue ? r.AdjustedDate.Value.ToString("MM/dd/yyyy") : "",
                        ComputeThroughDt = r.ComputeThroughDt != null && r.ComputeThroughDt != DateTime.MinValue ? r.ComputeThroughDt.Value.ToString("MM/dd/yyyy") : "",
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
                        ReportLinkNumber = r.ReportLinkNumber,
                        ReturnReceivedDate = r.ReturnReceivedDate != null && r.ReturnReceivedDate != DateTime.MinValue ? r.ReturnReceivedDate.Value.ToString("MM/dd/yyyy") : "",
                        SectionCode = r.SectionCode,
                        SoftwareReleaseNum = r.SoftwareReleaseNum,
                        SuspendedInd = r.SuspendedInd,
                        SuspensionStartDate = r.SuspensionStartDate != null && r.SuspensionStartDate != DateTime.MinValue ? r.SuspensionStartDate.Value.ToString("MM/dd/yyyy") : "",
                        TimestampText = r.TimestampText,
                        TotalPenaltyAmount = r.TotalPenaltyAmount,
                        TransactionAmount = r.TransactionAmount,
                        TransactionCode = r.TransactionCode,
                        TransactionDate = r.TransactionDate != null && r.TransactionDate != DateTime.MinValue ? r.TransactionDate.Value.ToString("MM/dd/yyyy") : "",
                        TransactionDescription = r.TransactionDescription,
                        WithExtReturnDueDate = r.WithExtReturnDueDate != null && r.WithExtReturnDueDate != DateTime.MinValue ? r.WithExtReturnDueDate.Value.ToString("MM/dd/yyyy") : "",
                        WithoutExtReturnDueDate = r.WithoutExtReturnDueDate != null && r.WithoutExtReturnDueDate != DateTime.MinValue ? r.WithoutExtReturnDueDate.Value.ToString("MM/dd/yyyy") : ""
                    }),

                    ReportFraudAccData = report.FraudAccuracy.Select(r => new ReportFraudAccuracyDataResponse
                    {
                        AdjustedDate = r.AdjustedDate != null && r.AdjustedDate != DateTime.MinValue ? r.AdjustedDate.Value.ToString("MM/dd/yyyy") : "",
                        AdjustmentTotalAmount = r.AdjustmentTotalAmount,
                        AssessmentAmount = r.AssessmentAmount,
                        CompInterestAmount = r.CompInterestAmount,
                        ComputedPenaltyAmount = r.ComputedPenaltyAmount,
                        ComputeThroughDate = r.ComputeThroughDate != null && r.ComputeThroughDate != DateTime.MinValue ? r.ComputeThroughDate.Value.ToString("MM/dd/yyyy") : "",
                        Header1Text = r.Header1Text,
                        Header2Text = r.Header2Text,
                        InterestRate = r.InterestRate,
                        NoticeDate = r.NoticeDate != null && r.NoticeDate != DateTime.MinValue ? r.NoticeDate.Value.ToString("MM/dd/yyyy") : "",
                        PenaltyCode = r.PenaltyCode,
                        PenaltyNumber = r.PenaltyNumber,
                        PenaltyRate = r.PenaltyRate,
                        PenaltyResultAmount = r.PenaltyResultAmount,
                        PostInterestAmount = r.PostInterestAmount,
                        PreInterestAmount = r.PreInterestAmount,
                        ReportLinkNumber = r.ReportLinkNumber,
                        ReturnDueDate = r.ReturnDueDate != null && r.ReturnDueDate != DateTime.MinValue ? r.ReturnDueDate.Value.ToString("MM/dd/yyyy") : "",
                        SectionCode = r.SectionCode,
                        SoftwareReleaseNum = r.SoftwareReleaseNum,
                        SuspensionStartDate = r.SuspensionStartDate != null && r.SuspensionStartDate != DateTime.MinValue ? r.SuspensionStartDate.Value.ToString("MM/dd/yyyy") : "",
                        TaxAssessmentDate = r.TaxAssessmentDate != null && r.TaxAssessmentDate != DateTime.MinValue ? r.TaxAssessmentDate.Value.ToString("MM/dd/yyyy") : "",
                        TimestampText = r.TimestampText,
                        TotalTaxAmount = r.TotalTaxAmount,
                        TransactionCode = r.TransactionCode,
                        TransactionDate = r.TransactionDate != null && r.TransactionDate != DateTime.MinValue ? r.TransactionDate.Value.ToString("MM/dd/yyyy") : "",
                        TransactionDescription = r.TransactionDescription,
                        WithExtReturnDueDate = r.WithExtReturnDueDate != null && r.WithExtReturnDueDate != DateTime.MinValue ? r.WithExtReturnDueDate.Value.ToString("MM/dd/yyyy") : ""
                    }),

                    ReportFTPA2Data = report.FTPs.Where(r => reportLinkNumberPenCodes.ContainsKey((100002, 1)) && r.ReportLinkNumber == reportLinkNumberPenCodes[(100002, 1)]).Select(r => new ReportFTPDataResponse
                    {
                        AdjustedDate = r.AdjustedDate != null && r.AdjustedDate != DateTime.MinValue ? r.AdjustedDate.Value.ToString("MM/dd/yyyy") : "",
                        BalanceComputeAmount = r.BalanceComputeAmount,
                        BankruptcyInd = r.BankruptcyInd,
                        CalculationMonthsNum = r.CalculationMonthsNum,
                        ComputeThroughDate = r.ComputeThroughDate != null && r.ComputeThroughDate != DateTime.MinValue ? r.ComputeThroughDate.Value.ToString("MM/dd/yyyy") : "",
                        Header1Text = r.Header1Text,
                        Header2Text = r.Header2Text,
                        InstallAgreeEndDate = r.InstallAgreeEndDate != null && r.InstallAgreeEndDate != DateTime.MinValue ? r.InstallAgreeEndDate.Value.ToString("MM/dd/yyyy") : "",
                        InstallAgreeInd = r.InstallAgreeInd,
                        InstallAgreeStartDate = r.InstallAgreeStartDate != null && r.InstallAgreeStartDate != DateTime.MinValue ? r.InstallAgreeStartDate.Value.ToString("MM/dd/yyyy") : "",
                        JeopardyInd = r.JeopardyInd,
                        LevyInd = r.LevyInd,
                        NoticeDate = r.NoticeDate != null && r.NoticeDate != DateTime.MinValue ? r.NoticeDate.Value.ToString("MM/dd/yyyy") : "",
                        NoticePenaltyAmount = r.NoticePenaltyAmount,
                        PenaltyBalanceAmount = r.PenaltyBalanceAmount,
                        PenaltyRate = r.PenaltyRate,
                        ReportLinkNumber = r.ReportLinkNumber,
                        SectionCode = r.SectionCode,
                        SoftwareReleaseNum = r.SoftwareReleaseNum,
                        SubSectionCode = r.SubSectionCode,
                        SuspendedInd = r.SuspendedInd,
                        SuspensionStartDate = r.SuspensionStartDate != null && r.SuspensionStartDate != DateTime.MinValue ? r.SuspensionStartDate.Value.ToString("MM/dd/yyyy") : "",
                        TimestampText = r.TimestampText,
                        TotalAmount = r.TotalAmount,
                        TransactionCode = r.TransactionCode,
                        TransactionDate = r.TransactionDate != null && r.TransactionDate != DateTime.MinValue ? r.TransactionDate.Value.ToString("MM/dd/yyyy") : "",
                        TransactionDescription = r.TransactionDescription,
                        WithoutExtReturnDueDate = r.WithoutExtReturnDueDate != null && r.WithoutExtReturnDueDate != DateTime.MinValue ? r.WithoutExtReturnDueDate.Value.ToString("MM/dd/yyyy") : ""
                    }),

                    ReportFTPA3Data = report.FTPs.Where(r => reportLinkNumberPenCodes.ContainsKey((100003, 1)) && r.ReportLinkNumber == reportLinkNumberPenCodes[(100003, 1)]).Select(r => new ReportFTPDataResponse
                    {
                        AdjustedDate = r.AdjustedDate != null && r.AdjustedDate != DateTime.MinValue ? r.AdjustedDate.Value.ToString("MM/dd/yyyy") : "",
                        BalanceComputeAmount = r.BalanceComputeAmount,
                        BankruptcyInd = r.BankruptcyInd,
                        CalculationMonthsNum = r.CalculationMonthsNum,
                        ComputeThroughDate = r.ComputeThroughDate != null && r.ComputeThroughDate != DateTime.MinValue ? r.ComputeThroughDate.Value.ToString("MM/dd/yyyy") : "",
                        Header1Text = r.Header1Text,
                        Header2Text = r.Header2Text,
                        InstallAgreeEndDate = r.InstallAgreeEndDate != null && r.InstallAgreeEndDate != DateTime.MinValue ? r.InstallAgreeEndDate.Value.ToString("MM/dd/yyyy") : "",
                        InstallAgreeInd = r.InstallAgreeInd,
                        InstallAgreeStartDate = r.InstallAgreeStartDate != null && r.InstallAgreeStartDate != DateTime.MinValue ? r.InstallAgreeStartDate.Value.ToString("MM/dd/yyyy") : "",
                        JeopardyInd = r.JeopardyInd,
                        LevyInd = r.LevyInd,
                        NoticeDate = r.NoticeDate != null && r.NoticeDate != DateTime.MinValue ? r.NoticeDate.Value.ToString("MM/dd/yyyy") : "",
                        NoticePenaltyAmount = r.NoticePenaltyAmount,
                        PenaltyBalanceAmount = r.PenaltyBalanceAmount,
                        PenaltyRate = r.PenaltyRate,
                        ReportLinkNumber = r.ReportLinkNumber,
                        SectionCode = r.SectionCode,
                        SoftwareReleaseNum = r.SoftwareReleaseNum,
                        SubSectionCode = r.SubSectionCode,
                        SuspendedInd = r.SuspendedInd,
                        SuspensionStartDate = r.SuspensionStartDate != null && r.SuspensionStartDate != DateTime.MinValue ? r.SuspensionStartDate.Value.ToString("MM/dd/yyyy") : "",
                        TimestampText = r.TimestampText,
                        TotalAmount = r.TotalAmount,
                        TransactionCode = r.TransactionCode,
                        TransactionDate = r.TransactionDate != null && r.TransactionDate != DateTime.MinValue ? r.TransactionDate.Value.ToString("MM/dd/yyyy") : "",
                        TransactionDescription = r.TransactionDescription,
                        WithoutExtReturnDueDate = r.WithoutExtReturnDueDate != null && r.WithoutExtReturnDueDate != DateTime.MinValue ? r.WithoutExtReturnDueDate.Value.ToString("MM/dd/yyyy") : ""
                    }),

                    ReportEstIndData = report.ReportEstInds.Select(r => new ReportEstIndDataResponse
                    {
                        AdjustedDate = r.AdjustedDate != null ? r.AdjustedDate.Value.ToShortDateString() : "",
                        CalcPeriodEndDate = r.CalcPeriodEndDate != null ? r.CalcPeriodEndDate.Value.ToShortDateString() : "",
                        CalcPeriodStartDate = r.CalcPeriodStartDate != null ? r.CalcPeriodStartDate.Value.ToShortDateString() : "",
                        ComputedPenaltyAmount = r.ComputedPenaltyAmount,
                        DaysInQuarter = r.DaysInQuarter,
                        DaysInYear = r.DaysInYear,
                        FarmerIndicator = r.FarmerIndicator,
                        FirstInstallPeriodInd = r.FirstInstallPeriodInd,
                        FromYear = r.FromYear,
                        Header1Text = r.Header1Text,
                        Header2Text = r.Header2Text,
                        InstallPeriod = r.InstallPeriod,
                        InstallPeriodAmountDue = r.InstallPeriodAmountDue,
                        InstallPeriodDueDate = r.InstallPeriodDueDate != null ? r.InstallPeriodDueDate.Value.ToShortDateString() : "",
                        InterestRate = r.InterestRate,
                        NextPayment = r.NextPayment,
                        PaymentAmountApplied = r.PaymentAmountApplied,
                        PaymentAppliedDate = r.PaymentAppliedDate != null ? r.PaymentAppliedDate.Value.ToShortDateString() : "",
                        PaymentMonth = r.PaymentMonth,
                        PenaltyAdjustmentAmount = r.PenaltyAdjustmentAmount,
                        QuarterEndDate = r.QuarterEndDate != null ? r.QuarterEndDate.Value.ToShortDateString() : "",
                        QuarterStartDate = r.QuarterStartDate != null ? r.QuarterStartDate.Value.ToShortDateString() : "",
                        ReportLinkNumber = r.ReportLinkNumber,
                        SoftwareReleaseNum = r.SoftwareReleaseNum,
                        SuspensionStartDate = r.SuspensionStartDate != null ? r.SuspensionStartDate.Value.ToShortDateString() : "",
                        TransactionCode = r.TransactionCode,
                        TransactionDate = r.TransactionDate != null ? r.TransactionDate.Value.ToShortDateString() : "",
                        TransactionDescription = r.TransactionDescription,
                    }),

                    EstInd_RepInstallments = report.ReportEstIndInstallments.Select(r => new EstIndRepInstallmentsResponse
                    {
                        ColumnId = r.ColumnId,
                        CredElectTransfers = r.CredElectTransfers,
                        EstTaxPaid = r.EstTaxPaid,
                        EstTaxPaidWith = r.EstTaxPaidWith,
                        InstallPrdDueAmt = r.InstallPrdDueAmt,
                        InstallPrdDueDt = r.InstallPrdDueDt.ToShortDateString(),
                        Line12Amt = r.Line12Amt,
                        Line13Amt = r.Line13Amt,
                        Line14Amt = r.Line14Amt,
                        Line15Amt = r.Line15Amt,
                        Line16Amt = r.Line16Amt,
                        OverpayAmt = r.OverpayAmt,
                        PmtsAfterLastPer = r.PmtsAfterLastPer,
                        UnderpayAmt = r.UnderpayAmt,
                        WithholdingsPaid = r.WithholdingsPaid
                    }),
                }
            };

        }
    }
}
