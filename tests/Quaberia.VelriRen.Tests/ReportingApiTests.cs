using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using VelriRenApi;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;

namespace Quaberia.VelriRen.Tests
{
    /// <summary>The Reporting API tasks, over the SOAP API of the stand-in through DorteRen's ReportingApi.</summary>
    public class ReportingApiTests
    {
        static void AddCompanyReport(VelriRenStandIn site)
        {
            site.AddReport("Company", "Company_ID:Text", "Company_Name:Text", "Revenue:Numeric?");
            site.AddReport("Activity", "Subject:Text");
            site.Add(VelriRenStandIn.ReportRows("Company"), new { Company_ID = "ACME", Company_Name = "Acme Ltd", Revenue = 1200 });
            site.Add(VelriRenStandIn.ReportRows("Company"), new { Company_ID = "TEA", Company_Name = "Tea Co", Revenue = 300 });
            site.Add(VelriRenStandIn.ReportRows("Company"), new { Company_ID = "MUG", Company_Name = "Mug Co", Revenue = 2500 });
        }

        [Fact]
        public void ExportReportsListWritesEachReportWithItsFieldsAndAWrongLoginIsRefused()
        {
            var site = Start();
            AddCompanyReport(site);
            var list = new GetReports { ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk), OutputFile = NewFile("GetReports", "reports.xml") };

            var run = WorkflowHost.SaveAndRun("velriren-get-reports", null, list);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var reports = Records(list.OutputFile);
            Assert.Equal(new[] { "Company", "Activity" }, reports.Select(r => r.Value("Name")));
            Assert.Equal(new[] { "Company_ID", "Company_Name", "Revenue" }, reports[0].Element("Fields").Elements().Select(f => f.Value("Name")));
            Assert.Equal("true", reports[0].Element("Fields").Elements().Last().Value("IsNullable"));

            list.ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(WrongLogin);
            run = WorkflowHost.SaveAndRun("velriren-get-reports-refused", null, list);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Integrator Login Username or Password is incorrect"));
        }

        [Fact]
        public void ExportReportQueryWritesTheRowsItsConditionsMatchInOrderAndAConditionTheParserRejectsFails()
        {
            var site = Start();
            AddCompanyReport(site);
            var query = new RunReportQuery
            {
                ConnectionPointer = new ConnectionPointer<VelriRenIntegratorSDKConnection>(Sdk),
                OutputFile = NewFile("RunReportQuery", "rows.xml"),
                ReportName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Company"),
                Conditions = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Revenue > 1000"),
                OrderBy = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Company_Name desc")
            };

            var run = WorkflowHost.SaveAndRun("velriren-run-report-query", null, query);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var rows = Records(query.OutputFile);
            Assert.Equal(new[] { "MUG", "ACME" }, rows.Select(r => r.Element("Values").Elements().First().Value("Value")));
            Assert.Equal(new[] { "Company_ID", "Company_Name", "Revenue" }, rows[0].Element("Values").Elements().Select(v => v.Value("Name")));
            Assert.Equal("2500", rows[0].Element("Values").Elements().Last().Value("Value"));

            query.Conditions = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Revenue > 1000 and (Company_Name");
            run = WorkflowHost.SaveAndRun("velriren-run-report-query-rejected", null, query);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("VelriRen.Apis.FindConditions"));
        }
    }
}
