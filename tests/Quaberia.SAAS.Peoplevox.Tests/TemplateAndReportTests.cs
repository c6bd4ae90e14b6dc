using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    /// <summary>The free-form exports: any template, and any report from a date on, written as XML rows.</summary>
    public class TemplateAndReportTests
    {
        [Fact]
        public void ExportTemplateAndReportWritePagedRowsAndFailOnAnUnknownTemplate()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Carriers", "Name", "DPD", "Reference", "DPD01");
            pvx.Add("Carriers", "Name", "Royal Mail", "Reference", "RM01");
            pvx.Add("Carriers", "Name", "Parcelforce", "Reference", "PF01");
            pvx.Add("Incremental Changes Report V1", "Item code", "MUG-1", "Item current available quantity", "11", "Incremental change ID", "7", "Timestamp", "02/03/2024 09:00:00", "Site reference", "LDS");
            pvx.Add("Incremental Changes Report V1", "Item code", "CUP-1", "Item current available quantity", "0", "Incremental change ID", "5", "Timestamp", "27/02/2024 09:00:00", "Site reference", "LDS");
            pvx.Add("Incremental Changes Report V1", "Item code", "CUP-1", "Item current available quantity", "3", "Incremental change ID", "8", "Timestamp", "03/03/2024 10:30:00", "Site reference", "YRK");

            var template = new ExportTemplate { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("carriers.xml"), ApiCallDelay = 0, ItemsPerPage = 2 };
            var report = new ExportReport { ConnectionPointer = template.ConnectionPointer, OutputFile = Peoplevox.NewFile("changes.xml"), ApiCallDelay = 0, ItemsPerPage = 1, CreatedSince = new DateTime(2024, 3, 1) };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-template-and-report", null, template, report);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var carriers = Peoplevox.Records(template.OutputFile);
            Assert.Equal("Carrier", carriers[0].Name.LocalName);
            Assert.Equal(new[] { "DPD01", "RM01", "PF01" }, carriers.Select(c => (string)c.Element("Reference")));
            Assert.Equal(2, pvx.Requests.Count(r => r.Text.Contains("<TemplateName>Carriers</TemplateName>")));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var changes = Peoplevox.Records(report.OutputFile);
            Assert.Equal(new[] { "7", "8" }, changes.Select(c => (string)c.Element("Incremental_x0020_change_x0020_ID")));
            Assert.Equal("3", (string)changes[1].Element("Item_x0020_current_x0020_available_x0020_quantity"));
            Assert.Equal(new DateTime(2024, 3, 3, 10, 30, 1), ((ExportReport)run.Workflow.Tasks[1]).CreatedSince);

            report.DateModifiedField = "";
            run = WorkflowHost.SaveAndRun("peoplevox-export-report-no-date-field", null, report);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("you must provide a date field"));

            template.TemplateName = "Pallets";
            run = WorkflowHost.SaveAndRun("peoplevox-export-unknown-template", null, template);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The response from Peoplevox was not valid"));
        }
    }
}
