using System;
using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Sage.Reporting.Engine.Integration;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// Export Report: a report file over the company's customers, run by the report engine through
    /// the SQL Server ODBC driver (the stand-in, registered as a Sage 200 installation registers it).
    /// </summary>
    public class ReportTests
    {
        [Fact]
        public void ExportReportWritesTheCustomersMatchingTheCriteriaAndFailsOnAMissingReportFile()
        {
            var drivers = WorkflowHost.NewFolder("odbc");
            File.WriteAllText(Path.Combine(drivers, "odbcinst.ini"), "[SQL Server]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libsage200sqlodbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", drivers);
            Add("SLCustomerAccount", ("CustomerAccountNumber", "RPT001"), ("CustomerAccountName", "Report One"), ("AnalysisCode1", "REPORT"));
            Add("SLCustomerAccount", ("CustomerAccountNumber", "RPT002"), ("CustomerAccountName", "Report Two"), ("AnalysisCode1", "OTHER"));
            Add("SLCustomerAccount", ("CustomerAccountNumber", "RPT003"), ("CustomerAccountName", "Report Three"), ("AnalysisCode1", "REPORT"));
            var folder = WorkflowHost.NewFolder("sage200v10-report");
            var reportFile = Path.Combine(folder, "customers.report");
            File.WriteAllText(reportFile, "<Report Title=\"Customers\" Table=\"SLCustomerAccount\" Columns=\"CustomerAccountNumber,CustomerAccountName\">" +
                "<Criterion Name=\"Account\" Column=\"CustomerAccountNumber\" /><Criterion Name=\"Analysis\" Column=\"AnalysisCode1\" /></Report>");
            ExportReport Report(string report, string output) => new ExportReport
            {
                ConnectionPointer = Connection, ReportFile = FileValue(report), OutputFile = FileValue(Path.Combine(folder, output)), ReportExportType = ReportExportTypeEnum.CSV,
                Criteria = new List<Variable>
                {
                    new Variable { Key = "Account", Value = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "RPT001", "RPT002", "RPT003" }) },
                    new Variable { Key = "Analysis", Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, "REPORT") }
                }
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-report", null,
                Report(reportFile, "customers.csv"), Report(Path.Combine(folder, "missing.report"), "missing.csv"));

            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            Assert.Equal(new[] { "RPT001,Report One", "RPT003,Report Three" }, File.ReadAllLines(Path.Combine(folder, "customers.csv")));
            Assert.Equal(ResultCode.Fail, workflow.Tasks[1].LastResult);
            Assert.False(File.Exists(Path.Combine(folder, "missing.csv")));
        }
    }
}
