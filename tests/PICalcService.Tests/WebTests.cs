/*
 * Drives the PICalc web API end to end through an in-memory HttpServer, configured the way
 * Global.Application_Start configures the site. Request builds the example taxpayer's JSON payload
 * from a list of penalty codes. Post sends it to api/PICalc and returns the status with the parsed
 * body. The tests check summary rows, report data tables, validation messages and agreement
 * between the two data sources. They toggle UsePlap through IRSDataTests, so this class joins the
 * Settings collection. GatewayModeGivesTheSameResult starts its own Gateway on the port named by
 * the configured Local server.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PICalcService.API;
using PICalcService.API.Startup;
using PICalcService.Core.Entities;
using PICalcService.Infrastructure.Data;
using PICalcService.Infrastructure.Repositories;
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Web.Http;
using Xunit;

namespace PICalcService.Tests
{
    /// <summary>The web app as Global.Application_Start configures it, served in memory.</summary>
    public sealed class WebApp : IDisposable
    {
        /// <summary>
        /// One client shared by all tests through IClassFixture; it is built with disposeHandler
        /// false, so it does not own the server.
        /// </summary>
        public readonly HttpClient Client;

        public WebApp()
        {
            // Web API's hosted configuration starts System.Web's hosting environment, after which Mono
            // reads app settings from the web configuration, which knows nothing of this test
            // assembly's settings: start it here and carry them over.
            var settings = ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]);
            // The property read is what starts the hosting environment; KeepAlive only gives the
            // value a use.
            GC.KeepAlive(System.Web.Hosting.HostingEnvironment.VirtualPathProvider);
            // SetAppSetting is needed because the collection is read-only once handed out.
            foreach (var setting in settings) IRSDataTests.SetAppSetting(setting.Key, setting.Value);
            // Application_Start is a non-public instance method, invoked by reflection on a fresh
            // Global; it sets the global resolver taken below.
            typeof(Global).GetMethod("Application_Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Global(), null);
            // Out of IIS the hosted route collection has no application path to route on, so the
            // routes are registered again, as Application_Start registers them, on a configuration
            // of the in-memory server that takes the resolver Application_Start set.
            var config = new HttpConfiguration { IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always };
            WebApiConfig.Register(config);
            config.DependencyResolver = GlobalConfiguration.Configuration.DependencyResolver;
            // The server is left undisposed: disposing it would dispose the resolver, which
            // Application_Start's configuration and other tests' validators share.
            Client = new HttpClient(new HttpServer(config), false) { BaseAddress = new Uri("http://localhost/") };
        }

        /// <summary>
        /// Disposes only the client; the server lives on because the client was built with
        /// disposeHandler false.
        /// </summary>
        public void Dispose() => Client.Dispose();
    }

    [Collection("Settings")]
    public class WebTests : IClassFixture<WebApp>
    {
        private readonly HttpClient _client;
        public WebTests(WebApp app) { _client = app.Client; }

        /// <summary>The example taxpayer's request, as in the README.</summary>
        public static JObject Request(int returnCd, params string[] codes)
        {
            // "interest" is asked for in interestPenaltyCd but has no PenMain section; every other
            // code becomes a PenMain entry.
            var sections = codes.Where(c => c != "interest").ToArray();
            // One failure-to-pay entry per section. 6651 (a)(1) gets 10000, which two months late
            // at 5% a month gives the 1000 the summary test expects.
            JObject Ftp(string s, double amt) => JObject.FromObject(new { penaltySectionCd = s, installAgreeInd = 0, fraudulentInd = 0, returnIncomeInd = 0, bankruptcyInd = 0, assessmentAmt = amt, assessmentDt = "06/01/2023" });
            // Rates are percents of 500: 6663 at 75 gives the 375 seen in the summary and fraud
            // rows, and 6662 (c) at 20 gives 100.
            JObject Acc(string s, double rate) => JObject.FromObject(new { penaltySectionCd = s, penaltyRt = rate, assessmentAmt = 500, assessmentDt = "12/31/2024" });
            // responseReturnCd sets how much comes back: with 1 the report tables are empty, while
            // with 2 or 3 they are filled, as the tests below show.
            return JObject.FromObject(new
            {
                SEID = "AB123",
                AgreedCd = "Total",
                CalcInfo = new
                {
                    tin = "123456789", mftCd = 30, taxYr = 2022, taxMonthNum = 12, dueDt = "04/18/2023", extendedDueDt = "0",
                    returnDt = "06/01/2023", reportDt = "12/31/2024", runToDt = "12/31/2024", taxAmt = 500, taxDt = "04/18/2023",
                    transactionCd = 300, serverTxt = "Local", responseReturnCd = returnCd, interestPenaltyCd = codes, useTranscriptInd = 1
                },
                PenMain = sections.Select(s => new { penaltySectionCd = s }),
                FTP_Calc = new[] { Ftp("6651 (a)(1)", 10000), Ftp("6651 (a)(2)", 1500), Ftp("6651 (a)(3)", 1500) },
                FTP_Not = new[] { new { penaltySectionCd = "6651 (a)(3)", assessmentDt = "06/03/2024", levyInd = 0, jeopardyInd = 0, totalAmt = 2000 } },
                FTP_Agreements = new object[0],
                Acc_Calc = new[] { Acc("6662 (c)", 20), Acc("6663", 75) },
                EstInd_Calc = new { penaltySectionCd = "6654", currYearTaxAmt = 10000, priorYearReturnInd = 0, priorYearTaxAmt = 0, previouslyAssessedPenaltyAmt = 0 }
            });
        }

        /// <summary>
        /// The codes the summary test expects, plus "interest"; 6651 (a)(3) is added only where a
        /// test needs it.
        /// </summary>
        public static readonly string[] AllCodes = { "interest", "6651 (a)(1)", "6651 (a)(2)", "6654", "6662 (c)", "6663" };

        private (HttpStatusCode, JObject) Post(JObject request)
        {
            // Blocks on Result and parses every answer body as a JSON object, error answers
            // included, so a non-JSON body throws here.
            var response = _client.PostAsync("api/PICalc", new StringContent(request.ToString(), Encoding.UTF8, "application/json")).Result;
            return (response.StatusCode, JObject.Parse(response.Content.ReadAsStringAsync().Result));
        }

        [Fact]
        public void Greetings()
        {
            // Outside api/, the hello route answers HTML, while api/hello answers a JSON string.
            var html = _client.GetAsync("hello").Result;
            Assert.Equal("text/html", html.Content.Headers.ContentType.MediaType);
            Assert.Equal("<h1>Hello World</h1>", html.Content.ReadAsStringAsync().Result);
            var hello = _client.PostAsync("api/hello", new StringContent("{}", Encoding.UTF8, "application/json")).Result;
            Assert.Equal("\"Hello World!\"", hello.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void SummaryHasOneRowPerSectionAndTheInterest()
        {
            IRSDataTests.UsePlap(true);
            var (status, body) = Post(Request(1, AllCodes));

            Assert.Equal(HttpStatusCode.OK, status);
            // Keys come from resultId and values from interestPenaltyAmt; a repeated resultId
            // would make ToDictionary throw.
            var main = body["MainRes"].ToDictionary(r => (string)r["resultId"], r => (double)r["interestPenaltyAmt"]);
            // Section rows come first, then the underint and overint rows that the "interest" code
            // adds.
            Assert.Equal(new[] { "6651 (a)(1)", "6651 (a)(2)", "6654", "6662 (c)", "6663", "underint", "overint" }, main.Keys);
            Assert.Equal(1000, main["6651 (a)(1)"]);
            Assert.Equal(375, main["6663"]);
            Assert.True(main["underint"] > 0);
            // AddedTxns has the same rows, led by an "adjustment" row.
            Assert.Equal(new[] { "adjustment", "6651 (a)(1)", "6651 (a)(2)", "6654", "6662 (c)", "6663", "underint", "overint" },
                body["AddedTxns"].Select(r => (string)r["resultId"]));
            // Return code 1 leaves every report table empty.
            Assert.Empty(body["Reports"]);
            Assert.Empty(body["RepHeaders"]);
            Assert.Empty(body["490_RepData"]);
        }

        [Fact]
        public void WithoutInterestThereAreNoInterestRows()
        {
            IRSDataTests.UsePlap(true);
            var (_, body) = Post(Request(1, "6651 (a)(1)"));

            // Without "interest", no underint or overint rows appear.
            Assert.Equal(new[] { "6651 (a)(1)" }, body["MainRes"].Select(r => (string)r["resultId"]));
            Assert.Equal(new[] { "adjustment", "6651 (a)(1)" }, body["AddedTxns"].Select(r => (string)r["resultId"]));
        }

        /// <summary>The example taxpayer's 2022/12 period, and the 2023/12 one with its return filed a month late.</summary>
        [Theory]
        [InlineData(2, 2022)]
        [InlineData(3, 2023)]
        public void ReportTablesHoldEachSectionsRows(int returnCd, int taxYr)
        {
            IRSDataTests.UsePlap(true);
            // 6651 (a)(3) is added here, so its FTP_Calc and FTP_Not entries are used too.
            var request = Request(returnCd, AllCodes.Concat(new[] { "6651 (a)(3)" }).ToArray());
            var calcInfo = request["CalcInfo"];
            // The 2023 return is dated 05/01/2024 against a 04/15/2024 due date, one month or part
            // month late; the 2022 return is dated 06/01/2023 against 04/18/2023, two.
            if (taxYr == 2023)
            {
                calcInfo["taxYr"] = 2023;
                calcInfo["dueDt"] = "04/15/2024";
                calcInfo["returnDt"] = "05/01/2024";
                request["EstInd_Calc"]["currYearTaxAmt"] = 12000;
                request["EstInd_Calc"]["priorYearTaxAmt"] = 12000;
            }
            var (status, body) = Post(request);

            Assert.Equal(HttpStatusCode.OK, status);
            var main = body["MainRes"].ToDictionary(r => (string)r["resultId"], r => (double)r["interestPenaltyAmt"]);
            // Each report's reportNm is a Base64 PDF, decoded to ISO-8859-1 text for searching.
            var reports = body["Reports"].ToDictionary(r => (string)r["resultId"], r => Encoding.GetEncoding(28591).GetString(Convert.FromBase64String((string)r["reportNm"])));
            // Only the interest and fraud PDFs come back, in that order.
            Assert.Equal(new[] { "interest", "fraud" }, reports.Keys);
            Assert.All(reports.Values, pdf => Assert.StartsWith("%PDF", pdf));
            Assert.Contains(body["RepHeaders"], h => (int)h["reportNum"] == 490);
            var returnFiled = body["490_RepData"].First(r => ((string)r["transactionDsc"]).Contains("Return filed"));
            // The return-filed row's description must appear in the interest PDF as a literal
            // string.
            Assert.Contains($"({returnFiled["transactionDsc"]})", reports["interest"]);

            // Activity summary: every row linked to the header; in section 2 each day's transactions
            // carry the balance after them, interest runs from the day after the due date at the
            // earliest, its periods meeting day to day up to the run-to date,
            // and the added interest row holds the balance with the interest.
            Assert.All(body["490_RepData"], r => Assert.Equal(1, (int)r["reportLinkNum"]));
            var section2 = body["490_RepData"].Where(r => (int)r["sectionCd"] == 2).ToList();
            var added = section2.Single(r => (string)r["transactionDsc"] == "Added Interest");
            // Takes single-day rows (startDt equal to endDt), grouped by date: every row of a day
            // shows the running total after the whole day, so two rows of one date both show the
            // sum through that date.
            double running = 0;
            foreach (var day in section2.Where(r => r != added && (string)r["startDt"] == (string)r["endDt"]).GroupBy(r => (string)r["endDt"]))
            {
                running += day.Sum(r => (double)r["interestComputedOnAmt"]);
                Assert.All(day, r => Assert.Equal(running, (double)r["balanceAmt"], 2));
            }
            // The last section 1 row carries the same final balance as section 2.
            Assert.Equal(running, (double)body["490_RepData"].Last(r => (int)r["sectionCd"] == 1)["balanceAmt"], 2);
            Assert.Equal(running + main["underint"] + main["overint"], (double)added["balanceAmt"], 2);
            // Interest periods are the rows with a nonzero computedInterestAmt.
            var periods = section2.Where(r => (double)r["computedInterestAmt"] != 0).ToList();
            // For 2022, the first period starts 04/19/2023, the day after the 04/18/2023 due date.
            Assert.Equal(DateTime.Parse((string)calcInfo["dueDt"]).AddDays(1), DateTime.Parse((string)periods[0]["startDt"]));
            for (int i = 1; i < periods.Count; i++)
                Assert.Equal(DateTime.Parse((string)periods[i - 1]["endDt"]).AddDays(1), DateTime.Parse((string)periods[i]["startDt"]));
            Assert.Equal("12/31/2024", (string)periods.Last()["endDt"]);
            Assert.Equal(0, main["overint"]);
            // There is no overpayment interest here; underint is the rounded sum of the period
            // amounts.
            Assert.Equal(Math.Round(periods.Sum(r => (double)r["computedInterestAmt"]), 2), main["underint"]);

            // Failure to file: one row a month late, with the request's due and received dates.
            var ftfMonths = body["FTFA1_RepData"].Where(r => (int)r["sectionCd"] == 1).ToList();
            // Months are numbered from 1, two for 2022 and one for 2023, and each row carries the
            // total month count.
            Assert.Equal(Enumerable.Range(1, taxYr == 2022 ? 2 : 1), ftfMonths.Select(r => (int)r["penatlyPrd"]));
            Assert.All(ftfMonths, r => Assert.Equal(ftfMonths.Count, (int)r["penaltyMonthsNum"]));
            Assert.All(body["FTFA1_RepData"], r => Assert.Equal((string)calcInfo["dueDt"], (string)r["withoutExtReturnDueDt"]));
            Assert.All(body["FTFA1_RepData"], r => Assert.Equal((string)calcInfo["returnDt"], (string)r["returnReceivedDt"]));
            // The monthly amounts add up to the 6651 (a)(1) summary amount.
            Assert.Equal(main["6651 (a)(1)"], ftfMonths.Sum(r => (double)r["monthlyPenaltyAmt"]));

            // Failure to pay: the months its amount was computed on, the last one ending on the run-to date.
            var ftpPenalty = body["FTPA2_RepData"].Single(r => (int)r["subsectionCd"] == 2);
            Assert.Equal(main["6651 (a)(2)"], (double)ftpPenalty["penaltyBalanceAmt"]);
            // Half a percent a month on the balance: months × 0.005 × balance equals the 6651
            // (a)(2) amount to two places.
            Assert.Equal(main["6651 (a)(2)"], (int)ftpPenalty["calculationMonthsNum"] * 0.005 * (double)ftpPenalty["balanceComputeAmt"], 2);
            // The description ends with the computed period's last day, the run-to date.
            Assert.EndsWith("-12/31/2024)", (string)ftpPenalty["transactionDsc"]);
            Assert.All(body["FTPA2_RepData"], r => Assert.Equal("12/31/2024", (string)r["computeThoughDt"]));
            Assert.All(body["FTPA3_RepData"], r => Assert.Equal((string)calcInfo["dueDt"], (string)r["withoutExtReturnDueDt"]));

            // Fraud and accuracy, section 2: the engine's total tax and computed penalty.
            var fraud = body["FraudAcc_RepData"].Single(r => (int)r["sectionCd"] == 2 && (int)r["penaltyCd"] == 102001);
            Assert.Equal(500, (double)fraud["totalTaxAmt"]);
            Assert.Equal(375, (double)fraud["computedPenaltyAmt"]);

            // Estimated tax: with no prior-year return each installment is a quarter of 90% of the
            // year's tax; what is paid after an installment's due date pays the earliest one still
            // short, and the rows agree with the installments table and add up to the 6654 amount.
            Assert.All(body["EstInd_RepData"], r => Assert.EndsWith($"Tax Period: {taxYr}/12", (string)r["header2Txt"]));
            // The single penalty row, transaction code 176, is dated on the return due date.
            var penalty = body["EstInd_RepData"].Single(r => (int)r["transactionCd"] == 176);
            Assert.Equal((string)calcInfo["dueDt"], (string)penalty["transactionDt"]);
            var supplementary = body["EstInd_RepData"].Where(r => (int)r["transactionCd"] == 0).ToList();
            var installments = body["EstInd_RepInstallments"].ToList();
            // Supplementary rows (transaction code 0) cover all four installments.
            Assert.Equal(new[] { 1, 2, 3, 4 }, supplementary.Select(r => (int)r["installPrd"]).Distinct());
            Assert.Equal(taxYr == 2022 ? new double[] { 0, 500, 1250, 2000 } : new double[] { 200, 1400, 2600, 2700 }, installments.Select(i => (double)i["underpaymentAmt"]));
            for (int i = 0; i < 4; i++)
            {
                var rows = supplementary.Where(r => (int)r["installPrd"] == i + 1).ToList();
                Assert.All(rows, r => Assert.Equal((double)installments[i]["underpaymentAmt"], (double)r["installPrdDueAmt"]));
                // Several rows can share an application date, so each date's amount is counted
                // once; together the applied amounts pay off the installment's underpayment.
                Assert.Equal((double)installments[i]["underpaymentAmt"], rows.GroupBy(r => (string)r["paymentAppDt"]).Sum(g => (double)g.First()["paymentAppAmt"]));
            }
            if (taxYr == 2023)
                Assert.Equal(new[] { "01/15/2024", "04/15/2024" }, supplementary.Where(r => (int)r["installPrd"] == 3).Select(r => (string)r["paymentAppDt"]).Distinct());
            // The rows' computed penalties add up to the 6654 summary amount.
            Assert.Equal(main["6654"], supplementary.Sum(r => (double)r["computedPenaltyAmt"]), 2);
        }

        /// <summary>Failure to file under 6651 (a)(1) and 6651 (f): penalty numbers 1 and 2 of one code.</summary>
        [Fact]
        public void EachFailureToFileReportHoldsItsOwnPenalty()
        {
            IRSDataTests.UsePlap(true);
            // Link number 1 belongs to the activity summary, so the two failure-to-file reports
            // take 2 and 3.
            var request = Request(2, "6651 (a)(1)", "6651 (f)");
            // The 6651 (f) entry is a copy of the 6651 (a)(1) one, with its own amount and date.
            var fraud = (JObject)request["FTP_Calc"][0].DeepClone();
            fraud["penaltySectionCd"] = "6651 (f)";
            fraud["assessmentAmt"] = 4000;
            fraud["assessmentDt"] = "07/01/2023";
            ((JArray)request["FTP_Calc"]).Add(fraud);

            var (status, body) = Post(request);

            Assert.Equal(HttpStatusCode.OK, status);
            var main = body["MainRes"].ToDictionary(r => (string)r["resultId"], r => (double)r["interestPenaltyAmt"]);
            var reports = body["FTFA1_RepData"].ToLookup(r => (int)r["reportLinkNum"]);
            Assert.Equal(new[] { main["6651 (a)(1)"] }, reports[2].Where(r => (int)r["sectionCd"] == 2).Select(r => (double)r["transactionAmt"]));
            Assert.Equal(new[] { main["6651 (f)"] }, reports[3].Where(r => (int)r["sectionCd"] == 2).Select(r => (double)r["transactionAmt"]));
            // Section 0 of the 6651 (f) report holds that entry's amount and date as the request
            // gave them.
            var overrides = reports[3].Single(r => (int)r["sectionCd"] == 0);
            Assert.Equal(4000, (double)overrides["transactionAmt"]);
            Assert.Equal("07/01/2023", (string)overrides["transactionDt"]);
        }

        [Fact]
        public void EstimatedTaxSectionWhoseDataIsInFtpCalcRuns()
        {
            IRSDataTests.UsePlap(true);
            var request = Request(1, "6654");
            // Without EstInd_Calc, the 6654 section gets its data from the first FTP_Calc entry,
            // relabeled 6654; only the 200 status is checked.
            request.Remove("EstInd_Calc");
            request["FTP_Calc"][0]["penaltySectionCd"] = "6654";

            Assert.Equal(HttpStatusCode.OK, Post(request).Item1);
        }

        [Fact]
        public void InvalidPayloadGives400WithTheJoinedMessages()
        {
            var request = Request(1, AllCodes);
            // Four problems at once: an eight-digit tin, unknown tax type 99, an unknown server
            // name, and a requested code with no PenMain entry.
            request["CalcInfo"]["tin"] = "12345678";
            request["CalcInfo"]["mftCd"] = 99;
            request["CalcInfo"]["serverTxt"] = "Nowhere";
            request["CalcInfo"]["interestPenaltyCd"] = new JArray("6651 (a)(3)");

            var (status, body) = Post(request);

            Assert.Equal(HttpStatusCode.BadRequest, status);
            // The messages are joined with "; " in this order, with the code check first.
            Assert.Equal("Invalid InterestPenaltyCode(s): 6651 (a)(3). These codes are not part of PenMain.; The tin must be in the format 999999999.; " +
                "The specified tax type does not exist.; The specified serverTxt does not exist.", (string)body["Message"]);
        }

        [Fact]
        public void TaxpayerWithoutDataGives500()
        {
            IRSDataTests.UsePlap(true);
            var request = Request(1, AllCodes);
            // The sample data has nothing for this tin, and the service answers 500.
            request["CalcInfo"]["tin"] = "987654321";

            Assert.Equal(HttpStatusCode.InternalServerError, Post(request).Item1);
        }

        [Fact]
        public void GatewayModeGivesTheSameResult()
        {
            IRSDataTests.UsePlap(true);
            var plap = Post(Request(2, AllCodes)).Item2;
            // Reads the Local server from the XML file named by the XmlFilePath setting, to learn
            // its port, client id and secret.
            var server = new XmlRepository<Server>(new XmlDataLoader(ConfigurationManager.AppSettings["XmlFilePath"])).GetAll().Single(s => s.Name == "Local");
            // The gateway listens where the Local server points, so the service reaches it with
            // its own configuration; leaving the using block kills it.
            using (new Gateway(new Uri(server.AccessTokenEndpoint).Port, server.ClientId, server.ClientSecret))
            {
                IRSDataTests.UsePlap(false);
                var gateway = Post(Request(2, AllCodes)).Item2;
                // Plap mode is set back before comparing, so a failed assertion doesn't leave
                // gateway mode on for later tests.
                IRSDataTests.UsePlap(true);
                // Compared as JSON text, so values and order must both match; the PDF reports are
                // left out.
                foreach (var key in new[] { "MainRes", "AddedTxns", "490_RepData", "EstInd_RepData" })
                    Assert.Equal(plap[key].ToString(), gateway[key].ToString());
            }
        }
    }
}
