/*
 * Renders reports to PDF through GenerateReportsService and searches the raw bytes for expected
 * text. Data models go through converters into data tables, and the header table is built from
 * ReportHeaderModel. Text checks the PDF signature before turning the bytes into a string. The
 * assertions look for PDF literal strings, which sit in parentheses, with parentheses inside the
 * content escaped by backslashes.
 */
using PICalcService.Core.Converters;
using PICalcService.Core.Models;
using PICalcService.GenerateReports;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace PICalcService.Tests
{
    public class ReportsTests
    {
        /// <summary>
        /// ReportNum 490 with link number 1; the title also forms Header1Text with a " - NEW_IRS"
        /// suffix, which the first test finds.
        /// </summary>
        private static ReportHeaderModel Header(string title) => new ReportHeaderModel
        {
            ReportLinkNum = 1, ReportNum = 490, ReportTitleTxt = title, Header1Text = title + " - NEW_IRS",
            Header2Text = "IRS-***-**-6789", Header3Text = "1040 Individual Income Tax Tax Period: 2022/12",
            RunToDate = new DateTime(2024, 12, 31), Footer3Text = "Sample footer"
        };

        private static string Text(byte[] pdf)
        {
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            // Code page 28591 is ISO-8859-1, which maps every byte to one character, so the whole
            // binary file decodes and literal strings can be searched.
            return Encoding.GetEncoding(28591).GetString(pdf);
        }

        [Fact]
        public void ActivitySummaryPdfHoldsRowsTitleAndPageCount()
        {
            var rows = Report490ToDataTable.DataToDataTable(new[]
            {
                new Report490DataModel { TransactionDate = new DateTime(2023, 6, 1), TransactionDescription = " 150 Return filed", PrincipalAmount = 10000, BalanceAmount = 10000, ReferenceNumber = 30 },
                new Report490DataModel { TransactionDate = new DateTime(2023, 9, 15), TransactionDescription = " 670 Subsequent payment", PrincipalAmount = -1000, BalanceAmount = 9000, ReferenceNumber = 50 },
            });

            var text = Text(new GenerateReportsService().GenerateReportActivitySummary(rows, Report490ToDataTable.HeaderToDataTable(Header("Activity Summary"))));

            Assert.Contains("(Activity Summary)", text);
            Assert.Contains("(Activity Summary - NEW_IRS)", text);
            Assert.Contains("( 670 Subsequent payment)", text);
            Assert.Contains("(10,000.00  )", text);
            // A negative amount prints in parentheses, which the PDF escapes as \( and \).
            Assert.Contains("(  \\(1,000.00\\) )", text);
            Assert.Contains("(06/01/2023)", text);
            Assert.Contains("(    PAGE 1 OF 1)", text);
        }

        [Fact]
        public void EveryPageOfALongReportShowsThePageTotal()
        {
            // 120 rows, one day apart, which must run to more than two pages.
            var rows = Report490ToDataTable.DataToDataTable(Enumerable.Range(1, 120).Select(day => new Report490DataModel
            {
                TransactionDate = new DateTime(2023, 1, 1).AddDays(day), TransactionDescription = " 670 Subsequent payment", PrincipalAmount = -10
            }));

            var text = Text(new GenerateReportsService().GenerateReportActivitySummary(rows, Report490ToDataTable.HeaderToDataTable(Header("Activity Summary"))));

            // The total may be empty in the pattern, so a page printed without it still matches
            // and then fails the equality check.
            var pages = Regex.Matches(text, @"\(    PAGE (\d+) OF (\d*)\)").Cast<Match>().ToList();
            Assert.True(pages.Count > 2);
            Assert.All(pages, page => Assert.Equal(pages.Count.ToString(), page.Groups[2].Value));
        }

        [Fact]
        public void FraudAccuracyPdfHoldsRowsTitleAndPageCount()
        {
            var rows = FraudAccuracyDataModelToDataTable.DataToDataTable(new[]
            {
                new ReportFraudAccuracyDataModel { Header1Text = "Fraud Penalty", ReturnDueDate = new DateTime(2023, 4, 18), PenaltyRate = 0.75, AdjustmentTotalAmount = 500, PenaltyResultAmount = 375 },
                new ReportFraudAccuracyDataModel { Header1Text = "Fraud Penalty", TransactionDescription = "Abatement", AssessmentAmount = -25 },
            });
            // The fraud report takes an array of headers, here just one.
            var headers = FraudAccuracyDataModelToDataTable.HeaderToDataTable(new[] { Header("Fraud Penalty") });

            var text = Text(new GenerateReportsService().GenerateReportFraudAccuracy(rows, headers));

            Assert.Contains("(Fraud Penalty)", text);
            Assert.Contains("(04/18/2023)", text);
            Assert.Contains("(375.00  )", text);
            Assert.Contains("(  \\(25.00\\) )", text);
            Assert.Contains("(    PAGE 1 OF 1)", text);
        }
    }
}
