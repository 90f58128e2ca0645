/*
 * Checks how IRS account text is fetched: either from the sample files in the plap stub folder, or
 * over HTTP from a Python gateway script that the Gateway fixture starts on a loopback port over a
 * temporary copy of those files. The UsePlap app setting picks the source. Tests switch it through
 * reflection on the read-only AppSettings collection, so both test classes join the non-parallel
 * Settings collection. Module builds one tax module, which ProcessModuleIRSService turns into an
 * entity flag plus IDRS and CFOL texts. ProcessIRSService runs a whole request spanning two
 * periods.
 */
using PICalcService.Application.Helpers;
using PICalcService.Application.Models;
using PICalcService.Application.Services;
using PICalcService.Core.Entities;
using PICalcService.Core.Enums;
using PICalcService.Core.Requests;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PICalcService.Tests
{
    /// <summary>Tests that switch app settings run one at a time.</summary>
    [CollectionDefinition("Settings", DisableParallelization = true)]
    public class SettingsCollection { }

    /// <summary>The gateway stand-in on a free loopback port, over a copy of the sample account data.</summary>
    public sealed class Gateway : IDisposable
    {
        /// <summary>
        /// The script gets these on its command line and Server hands the same pair to the service;
        /// any other secret makes Process throw, as WrongSecretFails checks.
        /// </summary>
        public const string ClientId = "picalc-test", Secret = "test-secret";
        public readonly int Port;
        /// <summary>
        /// A fresh folder per fixture, so no two instances share answer files; Dispose deletes it
        /// with everything in it.
        /// </summary>
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "picalc-gw-" + Guid.NewGuid());
        private readonly Process _process;

        public Gateway() : this(0, ClientId, Secret) { }

        /// <summary>Port 0 takes a free one.</summary>
        internal Gateway(int port, string clientId, string secret)
        {
            Directory.CreateDirectory(DataDir);
            // The samples are copied so that tests writing answers into DataDir leave the stub
            // folder untouched; the path is relative to the test's working directory.
            foreach (var f in Directory.GetFiles("../../../../../stubs/plap")) File.Copy(f, Path.Combine(DataDir, Path.GetFileName(f)));
            // Binding and stopping a listener turns port 0 into a concrete free port number; the
            // gateway script then binds that port itself.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _process = Process.Start(new ProcessStartInfo("python3",
                $"../../../../../stubs/EclasGateway/gateway.py {Port} {clientId} {secret} \"{DataDir}\"") { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, until the script accepts a connection; the
            // first successful connect returns from the constructor.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Both endpoints use this instance's port; the secret defaults to the one the script was
        /// started with.
        /// </summary>
        public Server Server(string secret = Secret) => new Server
        {
            Name = "Test", RawStringEndpoint = $"http://127.0.0.1:{Port}/rawstring",
            AccessTokenEndpoint = $"http://127.0.0.1:{Port}/token", ClientId = ClientId, ClientSecret = secret
        };

        public void Dispose()
        {
            // The process is killed before its data folder is removed.
            _process.Kill();
            Directory.Delete(DataDir, true);
        }
    }

    [Collection("Settings")]
    public class IRSDataTests : IClassFixture<Gateway>
    {
        private readonly Gateway _gateway;
        public IRSDataTests(Gateway gateway) { _gateway = gateway; }

        /// <summary>
        /// The setting stays changed for the whole process, so each test that fetches data sets the
        /// mode itself.
        /// </summary>
        public static void UsePlap(bool usePlap) => SetAppSetting("UsePlap", usePlap ? "true" : "false");

        /// <summary>Sets an app setting of this process, which the framework hands out read-only.</summary>
        public static void SetAppSetting(string key, string value)
        {
            var settings = ConfigurationManager.AppSettings;
            // Clears the collection's non-public IsReadOnly flag, without which the indexer set
            // below throws.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings[key] = value;
        }

        /// <summary>
        /// Single throws unless GenerateModules yields exactly one module for this one-day, tax
        /// type 30 request; Tin is the id without dashes, so 123-45-6789 gives 123456789.
        /// </summary>
        private static ModuleIRS Module(string taxId) => ModuleIRSHelper.GenerateModules(new ProcessIRSRequest
        {
            TaxId = taxId, Tin = taxId.Replace("-", ""), ImfBmf = ImfBmfType.IMF,
            TaxType = new TaxType { Code = 30 }, DateFrom = new DateTime(2022, 12, 1), DateTo = new DateTime(2022, 12, 1)
        }).Single();

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AccountTextComesBackFromPlapFilesAndFromTheGateway(bool usePlap)
        {
            UsePlap(usePlap);
            // The theory runs the same assertions for both sources, so file and gateway text must
            // agree.
            var (entityDone, idrs, cfol) = new ProcessModuleIRSService().Process(Module("123-45-6789"), _gateway.Server(), false, "AB123");

            Assert.True(entityDone);
            Assert.StartsWith("DMSDL ENTITY", idrs);
            Assert.Contains("DMSDL TIF       0030", idrs);
            Assert.Contains("tr000000\t3\t1\tF\t150\t20230601", idrs);
            Assert.Equal("", cfol);
        }

        /// <summary>An empty answer, or a tax module answer with MF code above 80 and a zero balance.</summary>
        [Theory]
        [InlineData("987-65-4321", false)]
        [InlineData("987-65-4322", true)]
        public void RequestWithoutDataFallsBackToTheCfolRequest(string taxId, bool zeroBalanceAnswer)
        {
            UsePlap(false);
            var module = Module(taxId);
            // Names the answer file after the request text with its "MFUIRN A " prefix removed and
            // trimmed; writing there puts the answer into the gateway's copy of the data.
            string FileOf(string request) => Path.Combine(_gateway.DataDir, request.Replace("MFUIRN A ", "").Trim());
            var cfolText = "SCAPD ANSWER".PadRight(40) + "00\n";
            File.WriteAllText(FileOf(module.CFOLString), cfolText);
            if (zeroBalanceAnswer)
                File.WriteAllText(FileOf(module.IDRSString), "DMSDL TIF".PadRight(16) + "0081".PadRight(28) + "00".PadRight(57) + new string('0', 15) + "\n");

            var (entityDone, idrs, cfol) = new ProcessModuleIRSService().Process(module, _gateway.Server(), false, "AB123");

            // Either answer counts as no data: entity not done, IDRS empty, and the CFOL answer
            // returned as written.
            Assert.False(entityDone);
            Assert.Equal("", idrs);
            Assert.Equal(cfolText, cfol);
        }

        [Fact]
        public void AVOrWSuffixKeepsTheRequestFieldsInPlace()
        {
            var plain = Module("123-45-6789");
            var suffixed = Module("123-45-6789W");

            // The W takes the place of the space after the number, so every later field keeps its
            // offset.
            Assert.Equal(plain.IDRSEntityString.Replace("6789 ", "6789W"), suffixed.IDRSEntityString);
            // The CFOL requests differ only in the flag after "MFUIRN A SCAPDI10071115": 1 for W.
            Assert.Equal(plain.CFOLEntityString.Remove(23, 1).Insert(23, "1"), suffixed.CFOLEntityString);
        }

        [Fact]
        public void EachModulesAccountTextComesBackOnce()
        {
            UsePlap(true);
            var request = new ProcessIRSRequest
            {
                TaxId = "123-45-6789", Tin = "123456789", ImfBmf = ImfBmfType.IMF, TaxType = new TaxType { Code = 30 },
                DateFrom = new DateTime(2022, 12, 1), DateTo = new DateTime(2023, 12, 1), Server = _gateway.Server(), Seid = "AB123"
            };

            // DateFrom 2022/12 to DateTo 2023/12 gives two modules; the entity header must appear
            // once and the TIF records in period order.
            var (idrs, _) = new ProcessIRSService(new ProcessModuleIRSService()).Process(request);

            Assert.Equal(1, Regex.Matches(idrs, "DMSDL ENTITY").Count);
            Assert.Equal(new[] { "202212", "202312" }, Regex.Matches(idrs, @"DMSDL TIF +0030 123-45-6789 (\d+)").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void WrongSecretFails()
        {
            UsePlap(false);
            // Only the secret differs from the passing tests; any exception type satisfies the
            // check.
            Assert.ThrowsAny<Exception>(() => new ProcessModuleIRSService().Process(Module("123-45-6789"), _gateway.Server("wrong"), false, "AB123"));
        }
    }
}
