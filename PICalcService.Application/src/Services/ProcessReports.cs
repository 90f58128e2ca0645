/*
 * Builds the report tables and their headers from the results of the interest and penalty runs.
 * RunReports hands each table builder its slice of the interest response, the penalty response,
 * the process input and the first QUAMERA module. GetHeaders adds one header per report it finds
 * in the link map. Both methods use the same map, keyed by (penalty code, penalty number) and
 * giving the link number. A penalty gets a header only when its key is in that map.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Responses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
    public class ProcessReports : IProcessReports
    {
        /// <summary>
        /// One builder per report kind. Each one builds a table, and all of them except _ftf also
        /// supply a header.
        /// </summary>
        private readonly IProcessActivitySummary _activitySummary;
        private readonly IProcessFraudAccuracy _fraudAccuracy;
        private readonly IProcessFTP _ftp;
        private readonly IProcessFTF _ftf;
        private readonly IProcessEstInd _estInd;

        public ProcessReports(IProcessActivitySummary activitySummary,
                              IProcessFraudAccuracy fraudAccuracy,
                              IProcessFTP ftp,
                              IProcessFTF ftf,
                              IProcessEstInd estInd)
        {
            _activitySummary = activitySummary;
            _fraudAccuracy = fraudAccuracy;
            _ftp = ftp;
            _ftf = ftf;
            _estInd = estInd;
        }

        /// <summary>
        /// A null interest response yields an empty activity summary, but the penalty response and
        /// QUAMERA data must be non-null and hold at least one module, since First() throws on an empty
        /// sequence.
        /// </summary>
        public ReportsDataModel RunReports(ResponseINCalc responseINCalc,
                                           ResponseProcessQUAMERAGetData responseQUAMERAGetData,
                                           IDictionary<(int, int), int> reportLinkNumberPenCode,
                                           ResponseINPenalty responseINPenalty,
                                           InputProcessModel inputProcess,
                                           DateTime runToDate,
                                           IEnumerable<EstIndOtherModel> estIndOthers)
        {
            // accCalcs feed only the fraud-accuracy table. ftpCalcs feed both the FTP and the FTF
            // tables, while ftpNotices feed only the FTP table.
            var accCalcs = inputProcess.AccCalcs;
            var ftpCalcs = inputProcess.FTPCalcs;
            var ftpNotices = inputProcess.FTPNotices;
            var estIndCalc = inputProcess.EstInd;

            // Every table is built against the first module only; any further modules in the QUAMERA
            // response are ignored here.
            var reports = new ReportsDataModel
            {
                Report490 = responseINCalc == null
                    ? new List<Report490DataModel>()
                    : _activitySummary.LoadReportTable(
                        responseINCalc.TranSumOut,
                        responseQUAMERAGetData.Trans,
                        responseINCalc.ModInfoOut,
                        responseINCalc.TranTestOut,
                        responseINCalc.TranResOut,
                        responseQUAMERAGetData.Modules.First().ModNo,
                        runToDate
                    ),
                FraudAccuracy = _fraudAccuracy.LoadReportTable(
                    responseINPenalty.FraudAccuracy,
                    reportLinkNumberPenCode,
                    responseINPenalty.Results,
                    accCalcs,
                    responseQUAMERAGetData.Modules.First()
                ),
                FTPs = _ftp.LoadReportTable(
                    responseINPenalty.FTPa2,
                    responseINPenalty.FTPa3,
                    ftpNotices,
                    reportLinkNumberPenCode,
                    responseINPenalty.Results,
                    ftpCalcs,
                    responseQUAMERAGetData.Modules.First()
                ),
                FTFs = _ftf.LoadReportTable(
                    responseINPenalty.FTFa1,
                    reportLinkNumberPenCode,
                    responseINPenalty.Results,
                    ftpCalcs,
                    responseQUAMERAGetData.Modules.First()
                )
            };

            // This builder returns two lists, so it is called after the initializer and its
            // results are set on the model one by one. It is the only builder that takes
            // estIndOthers.
            var (reportEstInds, reportEstIndInstallments) = _estInd.LoadReportTable(
                responseINPenalty.EstPayInd,
                reportLinkNumberPenCode,
                responseINPenalty.Results,
                estIndCalc,
                responseQUAMERAGetData.Modules.First(),
                estIndOthers
            );

            reports.ReportEstInds = reportEstInds;
            reports.ReportEstIndInstallments = reportEstIndInstallments;

            return reports;
        }

        /// <summary>
        /// Headers come out in a fixed order: activity summary, then fraud accuracy, then FTP, then
        /// estimated indicator. FTF tables get no header here.
        /// </summary>
        public IEnumerable<ReportHeaderModel> GetHeaders(ResponseProcessQUAMERAGetData responseQUAMERAGetData, ResponseINPenalty responseINPenalty, IDictionary<(int, int), int> reportLinkNumberPenCode, InputProcessModel inputProcess, DateTime runToDate)
        {
            var calcInfo = inputProcess.CalcInfo;
            var ftpCalcs = inputProcess.FTPCalcs;
            var estIndCalc = inputProcess.EstInd;

            List<ReportHeaderModel> reportHeaders = new();

            // This gate uses calcInfo.RunInterest, while RunReports chooses the activity-summary
            // table by whether the interest response is null. First() is read only inside this
            // branch, so an empty module list throws here only when interest is run.
            if (calcInfo.RunInterest)
            {
                reportHeaders.Add(_activitySummary.GetHeader(responseQUAMERAGetData.Modules.First(), runToDate, calcInfo));
            }

            // Fraud-accuracy headers follow the rows of the penalty response, while the FTP
            // headers below follow the calc list from the process input.
            foreach (var fa in responseINPenalty.FraudAccuracy)
            {
                // For example, a row with PenCode 3 and PenNum 1 gets a header only if the map
                // holds (3, 1). The mapped link number becomes the header's first argument, and
                // rows with no entry are skipped without error.
                if (reportLinkNumberPenCode.ContainsKey((fa.PenCode, fa.PenNum)))
                {
                    reportHeaders.Add(_fraudAccuracy.GetHeader(reportLinkNumberPenCode[(fa.PenCode, fa.PenNum)], fa.PenCode, runToDate, calcInfo));
                }
            }

            foreach (var ftp in ftpCalcs)
            {
                if (reportLinkNumberPenCode.ContainsKey((ftp.PenCode, ftp.PenNum)))
                {
                    reportHeaders.Add(_ftp.GetHeader(reportLinkNumberPenCode[(ftp.PenCode, ftp.PenNum)], ftp.PenCode, runToDate, calcInfo));
                }
            }

            if (estIndCalc is not null)
            {
                // The calc is looked up with 0 as the penalty number, so its map entry must be
                // keyed (PenCode, 0). A null calc or a missing entry adds no header.
                if (reportLinkNumberPenCode.ContainsKey((estIndCalc.PenCode, 0)))
                {
                    reportHeaders.Add(_estInd.GetHeader(reportLinkNumberPenCode[(estIndCalc.PenCode, 0)], estIndCalc.PenCode, runToDate, calcInfo));
                }
            }

            return reportHeaders;
        }
    }
}
