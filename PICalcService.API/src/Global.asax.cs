/*
 * Sets up ASP.NET Web API when the application starts. Routes are registered first, and then a
 * StructureMap container becomes the dependency resolver that supplies services to controllers.
 * The container maps each service interface to one concrete class and keeps the XML loader,
 * Licensing and Lock as singletons. The XML file path comes from the XmlFilePath app setting.
 */
using PICalcService.API.Startup;
using PICalcService.Application.Services;
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Interfaces;
using PICalcService.QUAMERAGetData;
using PICalcService.GenerateReports;
using PICalcService.Infrastructure.Data;
using PICalcService.Infrastructure.Repositories;
using PICalcService.INCalc;
using PICalcService.INPenalty;
using StructureMap;
using System.Configuration;
using System.Web.Http;
using WebApi.StructureMap;

namespace PICalcService.API
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            // Controllers created for each request are resolved through this container, so their
            // constructor dependencies must be registered below.
            GlobalConfiguration.Configuration.DependencyResolver = new DependencyResolver(BuildContainer());
        }

        IContainer BuildContainer()
        {
            // AppSettings returns null for a missing key, and that null would be passed to the
            // XmlDataLoader constructor unchanged.
            var xmlFilePath = ConfigurationManager.AppSettings["XmlFilePath"];

            var container = new Container(x =>
            {
                // The factory lambda captures xmlFilePath and runs once, so the container holds
                // one shared loader.
                x.For<XmlDataLoader>().Singleton().Use(() => new XmlDataLoader(xmlFilePath));
                // This open generic registration resolves IRepository<T> to XmlRepository<T> for
                // any T.
                x.For(typeof(IRepository<>)).Use(typeof(XmlRepository<>));
                // This is fully qualified because a bare PICalcService inside this namespace
                // refers to the namespace, not the class.
                x.For<IPICalcService>().Use<Application.Services.PICalcService>();
                x.For<IPrepareInputProcess>().Use<PrepareInputProcess>();
                x.For<IProcessIRSService>().Use<ProcessIRSService>();
                x.For<IProcessModuleIRSService>().Use<ProcessModuleIRSService>();
                x.For<IPrepareInputStructures>().Use<PrepareInputStructures>();
                x.For<IProcessQUAMERAGetData>().Use<ProcessQUAMERAGetData>();
                x.For<IWrapperQUAMERAGetData>().Use<WrapperQUAMERAGetData>();
                x.For<IParserQUAMERAGetData>().Use<ParserQUAMERAGetData>();
                x.For<IProcessInterestComputations>().Use<ProcessInterestComputations>();
                x.For<IPrepareInputStructuresINCalc>().Use<PrepareInputStructuresINCalc>();
                x.For<IWrapperINCalc>().Use<WrapperINCalc>();
                x.For<IParserINCalc>().Use<ParserINCalc>();
                x.For<IParserINPenalty>().Use<ParserINPenalty>();
                x.For<IProcessPenalties>().Use<ProcessPenalties>();
                x.For<IPrepareInputStructuresINPenalty>().Use<PrepareInputStructuresINPenalty>();
                x.For<IWrapperINPenalty>().Use<WrapperINPenalty>();
                x.For<IProcessReports>().Use<ProcessReports>();
                x.For<IProcessActivitySummary>().Use<ProcessActivitySummary>();
                x.For<IProcessFraudAccuracy>().Use<ProcessFraudAccuracy>();
                x.For<IProcessFTP>().Use<ProcessFTP>();
                x.For<IProcessFTF>().Use<ProcessFTF>();
                x.For<IProcessEstInd>().Use<ProcessEstInd>();
                x.For<IGenerateReportsService>().Use<GenerateReportsService>();
                x.For<Licensing>().Singleton().Use(() => new Licensing());
                x.For<Lock>().Singleton().Use(() => new Lock());
            });

            // Resolving these singletons here runs their constructors during Application_Start
            // rather than on the first request, so their exceptions surface at startup. Licensing
            // is still created on first use.
            container.GetInstance<XmlDataLoader>();
            container.GetInstance<Lock>();

            return container;
        }
    }
}
