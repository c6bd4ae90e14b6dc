using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Internet.Email.Objects.IntegrationReporting;
using Quaberia.Internet.Email.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Internet.Email.Tests
{
    public class ReportSettingsEditorTests
    {
        [Fact]
        public void ReportSettingsEditorClosedWithOkKeepsTheSettingsTyped()
        {
            WorkflowHost.InitDatabases();
            var report = new EmailIntegrationReport();
            report.ReportSettings.SuccessFiles.Add(new InputFile { File = "/data/customers.xml", Format = "Quaberia XML", DataType = "Customers",
                Fields = new List<Field> { new Field { Name = "Account", XPath = "AccountReference" } } });

            bool opened = GridEditor.Open(report, window =>
            {
                Assert.IsType<IntegrationReportForm>(window);
                window.Controls.Find("txtTitle", true).Single().Text = "Nightly import";
                ((Button)window.Controls.Find("btnOk", true).Single()).PerformClick();
            }, "ReportSettings").Any();

            Assert.True(opened);
            Assert.Equal("Nightly import", report.ReportSettings.ReportName);
            var file = report.ReportSettings.SuccessFiles.Single();
            Assert.Equal("/data/customers.xml", file.File.ToString());
            Assert.Equal("Customers", file.DataType);
            Assert.Equal("AccountReference", file.Fields.Single().XPath);
        }
    }
}
