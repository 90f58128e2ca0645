/*
 * Tests the request checks and the XML data source. Request models are checked through
 * DataAnnotations, matching exact error texts. ValidateRequestAttribute is run as a Web API action
 * filter on a hand-built context, and RunComputationsRequestValidator is checked one broken rule
 * at a time. XmlRepository is pointed at a temporary folder of XML files and is expected to merge
 * rows from every file, map element names to properties and enum text to enum values, and throw
 * for a type none of the files holds.
 */
using PICalcService.Application.Models;
using PICalcService.Application.Validators;
using PICalcService.Core.Attributes;
using PICalcService.Core.Enums;
using PICalcService.Core.Filters;
using PICalcService.Core.Requests;
using PICalcService.Infrastructure.Data;
using PICalcService.Infrastructure.Repositories;
using PICalcService.Core.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using Xunit;

namespace PICalcService.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Passing true checks every validation attribute on the properties, not only Required;
        /// only the messages are returned, so the tests can compare exact texts.
        /// </summary>
        private static List<string> Validate(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.Select(r => r.ErrorMessage).ToList();
        }

        [Fact]
        public void RequestAnnotationsRejectBadTinDateAndPenaltyCodes()
        {
            // Two fields are wrong on purpose: an eight-digit Tin and a due date without a leading
            // zero. ExtendedDueDate "0" must be accepted, since exactly two errors are expected.
            var calcInfo = new CalcInfoRequest
            {
                Tin = "12345678", TaxTypeCode = 30, TaxYear = 2022, TaxMonth = 12, DueDate = "4/18/2023",
                ExtendedDueDate = "0", ReturnReceivedDate = "04/18/2023", ReportDate = "04/18/2023",
                RunToDate = "04/18/2023", TaxAmt = 1, EffectiveDate = "04/18/2023", TranCode = 290,
                Server = "Local", ReturnOption = 1, UseTranscript = 1
            };
            var errors = Validate(calcInfo);
            Assert.Contains("The tin must be in the format 999999999.", errors);
            Assert.Contains("The dueDt field must be a valid date in MM/dd/yyyy format.", errors);
            Assert.Equal(2, errors.Count);

            // With those two fields fixed, the model is reused inside a request whose own checks
            // compare InterestPenaltyCode against PenMain.
            calcInfo.Tin = "123456789";
            calcInfo.DueDate = "04/18/2023";
            // interest triggers neither message; 6654 is missing from PenMain; 6651 (a)(1) is in
            // PenMain, yet is expected to be reported for having no defined penalties.
            calcInfo.InterestPenaltyCode = new[] { "interest", "6651 (a)(1)", "6654" };
            var request = new PICalcRequest { AgreedCd = "Total", CalcInfo = calcInfo,
                PenMain = new[] { new PenMainRequest { PenSection = "6651 (a)(1)" } } };
            var requestErrors = Validate(request);
            Assert.Contains("Invalid InterestPenaltyCode(s): 6654. These codes are not part of PenMain.", requestErrors);
            Assert.Contains("Invalid Penalties: 6651 (a)(1). These codes do not have defined penalties.", requestErrors);
            // A PenSection outside the accepted forms gives exactly one error on its own.
            Assert.Single(Validate(new PenMainRequest { PenSection = "6651 (z)" }));
        }

        [Fact]
        public void ValidateRequestTakesAListArgument()
        {
            var request = new HttpRequestMessage();
            // Web API's CreateResponse and CreateErrorResponse need an HttpConfiguration attached
            // to the request, so one is set in case the filter answers.
            request.SetConfiguration(new HttpConfiguration());
            var context = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };
            // The argument is a List, not an array or a single model, stored under the key
            // penMain.
            context.ActionArguments["penMain"] = new List<PenMainRequest> { new PenMainRequest { PenSection = "6651 (a)(1)" } };

            new ValidateRequestAttribute().OnActionExecuting(context);

            // A null Response means the filter let the action go on.
            Assert.Null(context.Response);
        }

        [Fact]
        public void RunComputationsRequestValidatorReportsTheFirstFailingRule()
        {
            // A fresh valid request is built each time, so each case below breaks exactly one
            // rule.
            RunComputationsRequest Valid() => new RunComputationsRequest { CalculationType = 2, RunMethodId = 1, RunToDate = new DateTime(2100, 12, 31), ModNo = 1 };
            Assert.True(RunComputationsRequestValidator.Validate(Valid()).Success);
            // Each case pairs one broken field with its expected message. Calculation type 1, run
            // method 0, a run-to date of 12/31/1953 and module 0 are each expected to fail, while
            // the values in Valid() pass.
            var failing = new (string, Action<RunComputationsRequest>)[]
            {
                ("Invalid calculation type.", r => r.CalculationType = 1),
                ("Invalid run method.", r => r.RunMethodId = 0),
                ("Invalid run to date.", r => r.RunToDate = new DateTime(1953, 12, 31)),
                ("Invalid module.", r => r.ModNo = 0),
            };
            foreach (var (message, breakRule) in failing)
            {
                var request = Valid();
                breakRule(request);
                var result = RunComputationsRequestValidator.Validate(request);
                Assert.False(result.Success);
                Assert.Equal(message, result.Message);
            }
            // A null request fails with a message of its own instead of throwing.
            Assert.Equal("Invalid request.", RunComputationsRequestValidator.Validate(null).Message);
        }

        [Fact]
        public void XmlRepositoryReadsTableByAttributeAndColumnNames()
        {
            // A new folder per run keeps files from other runs out of what the loader reads.
            var dir = Path.Combine(Path.GetTempPath(), "picalc-xml-" + System.Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Element names are the table and column names: InterestTbls and Kinds are tables, and
            // IntNo and BegDate are columns that the assertions expect on InterestNo and
            // BeginDate.
            File.WriteAllText(Path.Combine(dir, "a.xml"),
                "<Data><InterestTbls><IntNo>1</IntNo><BegDate>20230101</BegDate><EndDate>20231231</EndDate><RUnder>7</RUnder></InterestTbls>" +
                "<Kinds><No>3</No><Kind>BMF</Kind></Kinds></Data>");
            // b.xml holds a second InterestTbls row, so the rows of both files must be merged.
            File.WriteAllText(Path.Combine(dir, "b.xml"),
                "<Data><InterestTbls><IntNo>1</IntNo><BegDate>20240101</BegDate><EndDate>20241231</EndDate><RUnder>8</RUnder></InterestTbls></Data>");

            // Sorting by BeginDate keeps the checks independent of the order in which files are
            // read.
            var rows = new XmlRepository<Interest>(new XmlDataLoader(dir)).GetAll().OrderBy(i => i.BeginDate).ToList();

            Assert.Equal(2, rows.Count);
            Assert.Equal(1, rows[0].InterestNo);
            Assert.Equal(20231231, rows[0].EndDate);
            // The text 8 is read into RUnder as 8.0.
            Assert.Equal(8.0, rows[1].RUnder);
            var kind = new XmlRepository<KindRow>(new XmlDataLoader(dir)).GetAll().Single();
            Assert.Equal(3, kind.No);
            // The text BMF is parsed into the enum value of the same name.
            Assert.Equal(ImfBmfType.BMF, kind.Kind);
            // Neither file has a table for TaxType, and the constructor is expected to throw
            // rather than yield an empty list.
            Assert.ThrowsAny<Exception>(() => new XmlRepository<TaxType>(new XmlDataLoader(dir)));
        }

        /// <summary>
        /// The attribute maps the class to the Kinds element, since the class name differs.
        /// </summary>
        [TableName("Kinds")]
        public class KindRow
        {
            public int? No { get; set; }
            public ImfBmfType Kind { get; set; }
        }
    }
}
