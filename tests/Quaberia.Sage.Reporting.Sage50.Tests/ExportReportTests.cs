using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Sage50.Tests;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace Quaberia.Sage.Reporting.Sage50.Tests
{
    public class ExportReportTests
    {
        [Fact]
        public void ExportReportWritesTheReportRowsMatchingTheCriteriaAndFailsOnAMissingReportFile()
        {
            Connection.ToString();
            var workspace = Open();
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "REP01"), ("NAME", "Report One"), ("BALANCE", 12.5));
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "REP02"), ("NAME", "Report Two"), ("BALANCE", 30.0));
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "REP03"), ("NAME", "Report Three"), ("BALANCE", 0.0));
            workspace.Disconnect();
            var folder = WorkflowHost.NewFolder("report");
            var reportFile = Path.Combine(folder, "balances.report");
            File.WriteAllText(reportFile, "<Report Title=\"Balances\" Table=\"SALES_LEDGER\" Columns=\"ACCOUNT_REF,NAME,BALANCE\"><Criterion Name=\"Account\" Column=\"ACCOUNT_REF\" /></Report>");
            ExportReportBase Report(string output, ReportExportTypeEnum type, string report) => new ExportReportBase
            {
                ConnectionPointer = Connection, ReportFile = FileValue(report), OutputFile = FileValue(Path.Combine(folder, output)), ReportExportType = type,
                Criteria = new List<Variable> { new Variable { Key = "Account", Value = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "REP01", "REP02" }) } }
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("report", null,
                Report("balances.csv", ReportExportTypeEnum.CSV, reportFile), Report("balances.pdf", ReportExportTypeEnum.PDF, reportFile),
                Report("missing.csv", ReportExportTypeEnum.CSV, Path.Combine(folder, "missing.report")));

            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Equal(new[] { "ACCOUNT_REF,NAME,BALANCE", "REP01,Report One,12.5", "REP02,Report Two,30" }, File.ReadAllLines(Path.Combine(folder, "balances.csv")));
            Assert.True(workflow.Tasks[1].Success, log.All);
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "balances.pdf")));
            Assert.False(workflow.Tasks[2].Success);
            Assert.False(File.Exists(Path.Combine(folder, "missing.csv")) && new FileInfo(Path.Combine(folder, "missing.csv")).Length > 0);
        }
    }
}
