/*
 * Bundles each report's row collections into one result; every member is an IEnumerable left null
 * until assigned, so readers should null-check before enumerating.
 */
using System.Collections.Generic;

namespace PICalcService.Core.Models
{
    public class ReportsDataModel
    {
        public IEnumerable<Report490DataModel> Report490 { get; set; }
        public IEnumerable<ReportFraudAccuracyDataModel> FraudAccuracy { get; set; }
        public IEnumerable<ReportFTPDataModel> FTPs { get; set; }
        public IEnumerable<ReportFTFDataModel> FTFs { get; set; }
        public IEnumerable<ReportEstIndDataModel> ReportEstInds { get; set; }
        public IEnumerable<EstIndRepInstallmentsModel> ReportEstIndInstallments { get; set; }
    }
}
