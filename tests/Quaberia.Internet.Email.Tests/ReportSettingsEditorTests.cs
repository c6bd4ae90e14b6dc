using System;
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

        [Fact]
        public void ReportSettingsEditorKeepsAFileTypedIntoTheNewRow()
        {
            WorkflowHost.InitDatabases();
            var report = new EmailIntegrationReport();

            bool opened = GridEditor.Open(report, window =>
            {
                var grid = (DataGridView)window.Controls.Find("dgvSuccessFiles", true).Single();
                var cell = grid.GetCellDisplayRectangle(0, grid.NewRowIndex, true);
                GridEditor.Use(grid, cell.Location + new System.Drawing.Size(5, 5), () => grid.Rows.Count == 2,
                    () => ((Button)window.Controls.Find("btnOk", true).Single()).PerformClick(), "/data/orders.xml", "{Tab}");
            }, "ReportSettings").Any();

            Assert.True(opened);
            var file = report.ReportSettings.SuccessFiles.Single();
            Assert.Equal("/data/orders.xml", file.File.ToString());
            Assert.Equal("Quaberia XML", file.Format);
            Assert.Equal("Customers", file.DataType);
            Assert.NotEmpty(file.Fields);
        }

        [Fact]
        public void ReportSettingsEditorKeepsADataTypeClickedButNotChanged()
        {
            WorkflowHost.InitDatabases();
            var report = new EmailIntegrationReport();
            report.ReportSettings.FailFiles.Add(new InputFile { File = "/data/orders.xml", Format = "Quaberia XML", DataType = "Sales Orders",
                Fields = new List<Field> { new Field { Name = "Order", XPath = "SalesOrderNumber" } } });

            bool opened = GridEditor.Open(report, window =>
            {
                var grid = (DataGridView)window.Controls.Find("dgvFailFiles", true).Single();
                Func<int, System.Drawing.Point> box = column => grid.GetCellDisplayRectangle(column, 0, true).Location + new System.Drawing.Size(5, 5);
                // A click on the Data Type box drops its list down, one on the File box closes it, one more leaves the box; then OK.
                GridEditor.Use(grid, box(2), () => grid.CurrentCell.ColumnIndex == 2 && ((ComboBox)grid.EditingControl).DroppedDown, () =>
                    GridEditor.Use(grid, box(0), () => !((ComboBox)grid.EditingControl).DroppedDown, () =>
                        GridEditor.Use(grid, box(0), () => grid.CurrentCell.ColumnIndex == 0, () => ((Button)window.Controls.Find("btnOk", true).Single()).PerformClick())));
            }, "ReportSettings").Any();

            Assert.True(opened);
            var file = report.ReportSettings.FailFiles.Single();
            Assert.Equal("Sales Orders", file.DataType);
            Assert.Equal("SalesOrderNumber", file.Fields.Single().XPath);
        }
    }
}
