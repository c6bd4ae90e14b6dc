using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using VelriRenApi;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;
using ExportTypeEnum = Quaberia.VelriRen.Settings.ExportTypeEnum;

namespace Quaberia.VelriRen.Tests
{
    /// <summary>Export and Import Opportunities, over the stand-in's Opportunity and Product SOAP APIs through DorteRen's OpportunityApi and ProductApi.</summary>
    public class SdkOpportunityTests
    {
        [Fact]
        public void ExportOpportunitiesTakesTheOpenOnesWithTheirItemsAndTheItemsProductsAndAWrongLoginIsRefused()
        {
            var site = Start();
            using var zone = LocalZone.NewYork();
            var paper = site.AddRecord(VelriRenStandIn.Products, new { ProductID = "PAPER", Description = "A4 paper", Price = 4.5m });
            site.AddRecord(VelriRenStandIn.Opportunities, new
            {
                OpportunityName = "Office refit", CompanyIdentifier = "ACME", CompanyName = "Acme Ltd", Closed = false,
                OpportunityItems = new object[] { new { Id = 11, Description = "Paper", Quantity = 10m, Price = 4.5m, ItemId = paper["Id"] }, new { Id = 12, Description = "Fitting", Quantity = 1m, Price = 300m } }
            });
            site.AddRecord(VelriRenStandIn.Opportunities, new { OpportunityName = "Old deal", CompanyIdentifier = "ACME", Closed = true });
            var tea = site.AddRecord(VelriRenStandIn.Opportunities, new { OpportunityName = "Tea supply", CompanyIdentifier = "TEA", Closed = false });
            var export = new DownloadOpportunitiesTask
            {
                ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadOpportunities", "opportunities.xml"),
                IsOpen = true, DownloadRelatedProductInformation = true
            };
            export.ExportSetting.ExportType = ExportTypeEnum.All;
            export.ExportSetting.DateTimeModified = new DateTime(2024, 1, 1);

            var run = WorkflowHost.SaveAndRun("velriren-download-opportunities", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var opportunities = Records(export.OutputFile);
            Assert.Equal(new[] { "Office refit", "Tea supply" }, opportunities.Select(o => o.Value("OpportunityName")));
            var items = opportunities[0].Element("OpportunityItemDetails").Elements().ToArray();
            Assert.Equal(new[] { "Paper", "Fitting" }, items.Select(i => i.Value("Description")));
            Assert.Equal("A4 paper", items[0].Element("ProductInfo").Value("Description"));
            Assert.Null(items[1].Element("ProductInfo"));
            Assert.Equal(DateTime.Parse((string)tea["LastUpdated"]).AddSeconds(1), ((DownloadOpportunitiesTask)run.Workflow.Tasks[0]).ExportSetting.DateTimeModified);

            export.ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(WrongLogin);
            run = WorkflowHost.SaveAndRun("velriren-download-opportunities-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Integrator Login Username or Password is incorrect"));
        }

        [Fact]
        public void ImportOpportunitiesCreatesNewOnesWithTheirItemsUpdatesTheOneWithAnIdAndTheServiceRefusesAnUnknownCompany()
        {
            var site = Start();
            site.AddRecord(VelriRenStandIn.Companies, new { CompanyIdentifier = "ACME", CompanyName = "Acme Ltd" });
            var existing = site.AddRecord(VelriRenStandIn.Opportunities, new { OpportunityName = "Refit", CompanyIdentifier = "ACME", Rating = "Cold" });
            var import = new UploadOpportunitiesTask
            {
                ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk),
                Input = NewFile("UploadOpportunities", "opportunities.xml",
                    "<ArrayOfOpportunityDetail>" +
                    "<OpportunityDetail><Id>" + existing["Id"] + "</Id><OpportunityName>Refit</OpportunityName><CompanyIdentifier>ACME</CompanyIdentifier><Rating>Hot</Rating></OpportunityDetail>" +
                    "<OpportunityDetail><OpportunityName>Paper supply</OpportunityName><CompanyIdentifier>ACME</CompanyIdentifier><ExternalId>O-2</ExternalId>" +
                    "<OpportunityItemDetails><OpportunityItemDetail><Description>Paper</Description><Quantity>10</Quantity><Price>4.5</Price></OpportunityItemDetail>" +
                    "<OpportunityItemDetail><Description>Toner</Description><Quantity>2</Quantity><Price>50</Price></OpportunityItemDetail></OpportunityItemDetails></OpportunityDetail>" +
                    "<OpportunityDetail><OpportunityName>Nowhere</OpportunityName><CompanyIdentifier>NOPE</CompanyIdentifier><ExternalId>O-3</ExternalId></OpportunityDetail>" +
                    "</ArrayOfOpportunityDetail>"),
                SuccessFile = NewFile("UploadOpportunities", "success.xml"),
                FailFile = NewFile("UploadOpportunities", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("velriren-upload-opportunities", null, import);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var opportunities = site.Store[VelriRenStandIn.Opportunities];
            Assert.Equal(new[] { "Refit", "Paper supply" }, opportunities.Select(o => (string)o["OpportunityName"]));
            Assert.Equal("Hot", (string)opportunities[0]["Rating"]);
            Assert.Equal(new[] { "Paper", "Toner" }, ((JArray)opportunities[1]["OpportunityItems"]).Select(i => (string)i["Description"]));
            Assert.Equal(new[] { "Paper", "Toner" }, Records(import.SuccessFile)[1].Element("OpportunityItemDetails").Elements().Select(i => i.Value("Description")));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("Nowhere", failed.Value("OpportunityName"));
            Assert.Contains("companyid is invalid", failed.Element("Messages").Value);
        }
    }
}
