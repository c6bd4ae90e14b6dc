using System.Linq;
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
    /// <summary>Export Agreements, over the stand-in's Agreement SOAP API through DorteRen's AgreementApi.</summary>
    public class SdkAgreementTests
    {
        [Fact]
        public void ExportAgreementsTakesTheOpenOnesWithTheirAdditionsAdjustmentsAndSitesAndAConditionTheServiceRejectsFails()
        {
            var site = Start();
            var support = site.AddRecord(VelriRenStandIn.Agreements, new { AgreementName = "Support 2024", CompanyId = 7, CancelledFlag = false });
            var id = (int)support["Id"];
            site.AddRecord(VelriRenStandIn.Agreements, new { AgreementName = "Old support", CompanyId = 7, CancelledFlag = true });
            site.AddRecord(VelriRenStandIn.Agreements, new { AgreementName = "Backup", CompanyId = 8, CancelledFlag = false });
            site.AddRecord(VelriRenStandIn.Agreements, new { AgreementName = "Support 2024 extra", CompanyId = 7, CancelledFlag = true, ParentAgreementId = id });
            site.AddRecord(VelriRenStandIn.AgreementPart("AgreementAddition"), new { AgreementId = id, Quantity = 5m, UnitPrice = 20m });
            site.AddRecord(VelriRenStandIn.AgreementPart("AgreementAddition"), new { AgreementId = id, Quantity = 1m, UnitPrice = 99m });
            site.AddRecord(VelriRenStandIn.AgreementPart("AgreementAdjustment"), new { AgreementId = id, Amount = -50m, Description = "Discount" });
            site.AddRecord(VelriRenStandIn.AgreementPart("AgreementSite"), new { AgreementId = id, CompanyId = 7, AddressId = 3 });
            var export = new DownloadAgreementsTask { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("DownloadAgreements", "agreements.xml"), IsOpen = true };
            export.ExportSetting.ExportType = ExportTypeEnum.All;

            var run = WorkflowHost.SaveAndRun("velriren-download-agreements", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var agreements = Records(export.OutputFile);
            Assert.Equal(new[] { "Support 2024", "Backup" }, agreements.Select(a => a.Element("AgreementInfo").Value("AgreementName")));
            Assert.Equal(new[] { "20", "99" }, agreements[0].Element("Additions").Elements().Select(a => a.Value("UnitPrice")));
            Assert.Equal("Discount", agreements[0].Element("Adjustments").Elements().Single().Value("Description"));
            Assert.Equal("3", agreements[0].Element("Sites").Elements().Single().Value("AddressId"));
            Assert.Equal(new[] { "Support 2024 extra" }, agreements[0].Element("ChildAgreements").Elements().Select(c => c.Value));
            Assert.Empty(agreements[1].Element("Additions").Elements());

            export.VelriRenQuerySettings.Conditions.Add(new Database.SqlBuilder.Objects.WhereClause());
            export.VelriRenQuerySettings.Conditions[0].Where.Add(new Database.SqlBuilder.Objects.Where { FieldName = "CompanyId", Comparison = Database.SqlBuilder.Enums.ComparisonEnum.Equals, Value = "7 or", LiteralValue = true });
            run = WorkflowHost.SaveAndRun("velriren-download-agreements-rejected", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Query Settings you are providing are valid"));
        }
    }
}
