using System;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using VelriRenApi;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;

namespace Quaberia.VelriRen.Tests
{
    /// <summary>Export and Import Companies, over the stand-in's Company and Contact SOAP APIs through DorteRen's CompanyApi and ContactApi.</summary>
    public class SdkCompanyTests
    {
        [Fact]
        public void ExportCompaniesTakesThoseModifiedSinceTheLastRunWithTheirDefaultContactAndAWrongLoginIsRefused()
        {
            var site = Start();
            var contact = site.AddRecord(VelriRenStandIn.Contacts, new { FirstName = "Ann", LastName = "Lee", Email = "ann@acme.test", Gender = "Female" });
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "OLD", CompanyName = "Old Ltd" }, "2024-01-01T09:00:00");
            site.AddRecord(VelriRenStandIn.Companies, new
            {
                CompanyIdentifier = "ACME", CompanyName = "Acme Ltd", PhoneNumber = "0100", DefaultContactId = contact["Id"],
                DefaultAddress = new { Id = 3, SiteName = "Main", City = "Leeds", StreetLines = new[] { "1 High St" } }
            }, "2024-03-01T10:00:00");
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "TEA", CompanyName = "Tea Co" }, "2024-03-02T11:30:00");
            var export = new DownloadCompaniesTask { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadCompanies", "companies.xml") };
            export.ExportSetting.DateTimeModified = new DateTime(2024, 2, 1);

            var run = WorkflowHost.SaveAndRun("velriren-download-companies", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var companies = Records(export.OutputFile);
            Assert.Equal(new[] { "ACME", "TEA" }, companies.Select(c => c.Value("CompanyIdentifier")));
            Assert.Equal("Ann", companies[0].Element("DefaultContact").Value("FirstName"));
            Assert.Equal("Female", companies[0].Element("DefaultContact").Value("Gender"));
            Assert.Equal("1 High St", companies[0].Element("DefaultAddress").Element("StreetLines").Elements().Single().Value);
            Assert.Null(companies[1].Element("DefaultContact"));

            export.ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(WrongLogin);
            run = WorkflowHost.SaveAndRun("velriren-download-companies-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Integrator Login Username or Password is incorrect"));
        }

        [Fact]
        public void ExportCompaniesKeepsItsDateModifiedWhenACompanyCannotBeReadSoTheNextRunTakesIt()
        {
            var site = Start();
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "ACME", CompanyName = "Acme Ltd" }, "2024-03-01T10:00:00");
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "TEA", CompanyName = "Tea Co", DefaultContactId = 4242 }, "2024-03-02T11:30:00");
            var export = new DownloadCompaniesTask { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadCompanies", "companies.xml") };
            export.ExportSetting.DateTimeModified = new DateTime(2024, 2, 1);

            var run = WorkflowHost.SaveAndRun("velriren-download-companies-unread", null, export);
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);
            Assert.Equal(new[] { "ACME" }, Records(export.OutputFile).Select(c => c.Value("CompanyIdentifier")));

            site.AddRecord(VelriRenStandIn.Contacts, new { Id = 4242, FirstName = "Tom", LastName = "Brew" });
            export = (DownloadCompaniesTask)run.Workflow.Tasks[0];
            run = WorkflowHost.SaveAndRun("velriren-download-companies-unread", null, export);
            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Contains("TEA", Records(export.OutputFile).Select(c => c.Value("CompanyIdentifier")));
        }

        [Fact]
        public void ImportCompaniesUpdatesTheCompanyMatchedByIdentifierCreatesTheNewOneWithItsContactAndTheServiceRefusesOneWithoutAName()
        {
            var site = Start();
            var acme = site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "ACME", CompanyName = "Acme Ltd", PhoneNumber = "0100" });
            var import = new UploadCompaniesTask
            {
                ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk),
                Input = NewFile("UploadCompanies", "companies.xml",
                    "<ArrayOfCompanyDetail>" +
                    "<CompanyDetail><CompanyIdentifier>ACME</CompanyIdentifier><PhoneNumber>0199</PhoneNumber><ExternalId>E-1</ExternalId></CompanyDetail>" +
                    "<CompanyDetail><CompanyName>Tea Co</CompanyName><CompanyIdentifier>TEA</CompanyIdentifier><ExternalId>E-2</ExternalId>" +
                    "<DefaultContact><FirstName>Tom</FirstName><LastName>Brew</LastName><ExternalId>C-1</ExternalId></DefaultContact></CompanyDetail>" +
                    "<CompanyDetail><CompanyIdentifier>NONAME</CompanyIdentifier><ExternalId>E-3</ExternalId></CompanyDetail>" +
                    "</ArrayOfCompanyDetail>"),
                SuccessFile = NewFile("UploadCompanies", "success.xml"),
                FailFile = NewFile("UploadCompanies", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("velriren-upload-companies", null, import);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var companies = site.Store[VelriRenStandIn.Companies];
            Assert.Equal(new[] { "ACME", "TEA" }, companies.Select(c => (string)c["CompanyIdentifier"]));
            Assert.Equal("0199", (string)companies[0]["PhoneNumber"]);
            Assert.Equal("Acme Ltd", (string)companies[0]["CompanyName"]);
            Assert.Equal((int)acme["Id"], (int)companies[0]["Id"]);
            var tom = site.Store[VelriRenStandIn.Contacts].Single();
            Assert.Equal("Tom", (string)tom["FirstName"]);
            Assert.Equal((int)companies[1]["Id"], (int)tom["CompanyId"]);
            Assert.Equal(new[] { "ACME", "TEA" }, Records(import.SuccessFile).Select(c => c.Value("CompanyIdentifier")));
            Assert.Equal("Tom", Records(import.SuccessFile)[1].Element("DefaultContact").Value("FirstName"));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("NONAME", failed.Value("CompanyIdentifier"));
            Assert.Contains("Company name is required", failed.Element("Messages").Value);
        }

        [Fact]
        public void ImportCompaniesMatchesByTheMatchConditionsWithTheirLogicOperatorsAndMatchType()
        {
            var site = Start();
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "TEA", CompanyName = "Tea Co", PhoneNumber = "0200" });
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "ACME", CompanyName = "Acme Ltd", PhoneNumber = "0100" });
            var import = new UploadCompaniesTask
            {
                ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk),
                Input = NewFile("UploadCompanies", "companies.xml",
                    "<ArrayOfCompanyDetail><CompanyDetail><PhoneNumber>0999</PhoneNumber><ExternalId>E-1</ExternalId>" +
                    "<MatchConditions LogicOperator=\"Or\" MatchType=\"First\">" +
                    "<MatchCondition LogicOperator=\"Or\"><MatchField Field=\"CompanyName\" Value=\"Nobody\" /><MatchField Field=\"CompanyIdentifier\" Value=\"TEA\" /></MatchCondition>" +
                    "<MatchCondition><MatchField Field=\"CompanyName\" Value=\"Acme Ltd\" /></MatchCondition>" +
                    "</MatchConditions></CompanyDetail></ArrayOfCompanyDetail>"),
                SuccessFile = NewFile("UploadCompanies", "success.xml"),
                FailFile = NewFile("UploadCompanies", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("velriren-upload-companies-matched", null, import);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var companies = site.Store[VelriRenStandIn.Companies];
            Assert.Equal(new[] { "0999", "0100" }, companies.Select(c => (string)c["PhoneNumber"]));
            var written = Records(import.SuccessFile).Single().Element("MatchConditions");
            Assert.Equal(new[] { "Or", "First", "Or" }, new[] { (string)written.Attribute("LogicOperator"), (string)written.Attribute("MatchType"), (string)written.Elements().First().Attribute("LogicOperator") });
        }
    }
}
