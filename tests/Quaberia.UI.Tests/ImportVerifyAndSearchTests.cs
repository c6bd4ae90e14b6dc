using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;
using Quaberia.Tasks;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    /// <summary>The library's import of a package (and of one given at start), Tools > Restore Workflows > Verify, and the Data tab's search, used as a user does.</summary>
    public class ImportVerifyAndSearchTests
    {
        private static string SaveWorkflow(string name)
        {
            var task = new FindAndReplaceText { Name = "Red to blue", OverwriteInputFile = false };
            task.InputFile.Value = Path.Combine(WorkflowHost.NewFolder("import"), "in.txt");
            task.Find.Value = "red";
            return WorkflowHost.Save(name + " " + Guid.NewGuid().ToString("N").Substring(0, 6), task);
        }

        /// <summary>Library > (folder of My Workflows or My Dashboards) > Import, with the package typed in and Import clicked; a question is answered No when asked.</summary>
        internal static List<string> Import(DesignerHost host, string folder, string package, bool answerNo)
        {
            var library = DesignerHost.Find<LibraryPanel>(host.Designer).Single();
            var tree = DesignerHost.Field<TreeView>(library, "tvLibrary");
            tree.SelectedNode = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == folder);
            using (var answers = new DialogAnswerer { AnswerNo = answerNo }.On<WorkflowPackageForm>(f =>
            {
                DesignerHost.Find<TextBox>(f).Single().Text = package;
                DesignerHost.Find<Button>(f).Single(b => b.Text == "&Import").PerformClick();
                if (f.DialogResult != DialogResult.OK) f.Close();
            }))
            {
                DesignerHost.Field<ToolStripMenuItem>(library, "importToolStripMenuItem").PerformClick();
                return answers.Messages;
            }
        }

        [Fact]
        public void ImportAsksBeforeOverwritingAWorkflowAndGivesANewIdWhenItsIdIsUsedByAnother()
        {
            var folder = "Imports " + Guid.NewGuid().ToString("N").Substring(0, 6);
            WorkflowHost.Init();
            Directory.CreateDirectory(Path.Combine(RunTime.WorkflowDirectory, folder));
            var path = SaveWorkflow(folder + "/Packed");
            var package = Path.Combine(WorkflowHost.NewFolder("package"), "packed" + Quaberia.Core.Consts.WorkflowPackageExtension);
            WorkflowPackageHelper.ExportWorkflow(path, package, new BackgroundWorker { WorkerReportsProgress = true }, new MemoryLog());
            var packed = File.ReadAllText(path);
            // The run writes its state into the file, which an import over it loses.
            WorkflowHost.Run(path);
            var ran = File.ReadAllText(path);
            var id = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow.Id;

            using (var host = new DesignerHost())
            {
                var asked = Import(host, folder, package, answerNo: true);
                Assert.Contains(asked, m => m.Contains(Path.GetFileName(path)) && m.Contains("overwrite"));
                Assert.Equal(ran, File.ReadAllText(path));

                Import(host, folder, package, answerNo: false);
                Assert.Equal(packed, File.ReadAllText(path));
                Assert.Equal(id, RunTime.LoadWorkflow(path, new MemoryLog()).Workflow.Id);

                // The workflow moved away keeps the Id; the imported copy gets another.
                var moved = Path.Combine(Path.GetDirectoryName(path), "Moved " + Path.GetFileName(path));
                File.Move(path, moved);
                Assert.Empty(Import(host, folder, package, answerNo: true));
                var imported = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow.Id;
                Assert.NotEqual(id, imported);
                Assert.Equal(id, RunTime.LoadWorkflow(moved, new MemoryLog()).Workflow.Id);
            }
        }

        [Fact]
        public void APackageGivenAtStartIsImportedIntoMyWorkflowsAndListed()
        {
            var path = SaveWorkflow("Given at start");
            var package = Path.Combine(WorkflowHost.NewFolder("package"), "given" + Quaberia.Core.Consts.WorkflowPackageExtension);
            WorkflowPackageHelper.ExportWorkflow(path, package, new BackgroundWorker { WorkerReportsProgress = true }, new MemoryLog());
            var packed = File.ReadAllText(path);
            File.Delete(path);
            string filledIn = null;
            using (new DialogAnswerer().On<WorkflowPackageForm>(f =>
            {
                filledIn = DesignerHost.Find<TextBox>(f).Single().Text;
                DesignerHost.Find<Button>(f).Single(b => b.Text == "&Import").PerformClick();
            }))
            // Started with the package as Quaberia.exe hands the designer its first argument.
            using (var host = new DesignerHost(package))
            {
                Assert.Equal(package, filledIn);
                Assert.Equal(packed, File.ReadAllText(path));
                Assert.Contains(DesignerTests.Nodes(LibraryTests.Tree(host).Nodes), n => n.Text == Path.GetFileNameWithoutExtension(path));
            }
        }

        [Fact]
        public void VerifyFindsAWorkflowCutShort()
        {
            var path = SaveWorkflow("Cut short");
            File.WriteAllBytes(path, File.ReadAllBytes(path).Take(900).ToArray());
            try
            {
                var found = new List<string>();
                using (var host = new DesignerHost())
                using (new DialogAnswerer().On<RestoreWorkflowsForm>(f =>
                {
                    var close = DesignerHost.Field<Button>(f, "btnClose");
                    DesignerHost.Field<Button>(f, "btnVerify").PerformClick();
                    while (!close.Enabled) Application.DoEvents();
                    found.AddRange(DesignerHost.Field<DataGridView>(f, "dgvWorkflowsToRestore").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                    f.Close();
                }))
                {
                    host.Click("restoreWorkflows");
                }
                Assert.Contains(Path.GetFileNameWithoutExtension(path), found);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static InsertTruthRecordTask Insert(int number) => new InsertTruthRecordTask
        {
            Name = "Insert " + number,
            InsertFields = new List<TruthNameValue>
            {
                new TruthNameValue { Name = TruthFieldsEnum.Type, Value = "Customer" },
                new TruthNameValue { Name = TruthFieldsEnum.InternalId, Value = "cust-" + number },
                new TruthNameValue { Name = TruthFieldsEnum.ExternalId, Value = (100 + number).ToString() }
            }
        };

        /// <summary>Clicks the middle of a tool strip item where it is drawn and types the text and Enter there, as a user does (xdotool).</summary>
        private static void ClickAndType(ToolStripItem item, string text)
        {
            var point = item.Owner.PointToScreen(new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2));
            DesignerHost.Xdotool($"mousemove --sync {point.X} {point.Y} click 1", "type " + text, "key Return");
        }

        [Fact]
        public void ASearchTypedIntoTheDataTabFiltersItsRows()
        {
            var path = WorkflowHost.Save("Truth " + Guid.NewGuid().ToString("N").Substring(0, 6), Insert(1), Insert(2), Insert(3));
            using (var host = new DesignerHost(path))
            {
                host.Click("run");
                var tabs = DesignerHost.Find<TabControl>(host.Designer).Single(t => t.TabPages.Cast<TabPage>().Any(p => p.Text == "Data"));
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Data");
                Application.DoEvents();
                var panel = DesignerHost.Field<DataPanel>(host.Designer, "_dataPanel");
                var grid = DesignerHost.Field<DataGridView>(panel, "dgvTruth");
                Assert.Equal(3, grid.Rows.Count);

                ClickAndType(DesignerHost.Field<ToolStripTextBox>(panel, "txtTruthSearch"), "cust-2");
                Assert.Equal(new[] { "cust-2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((TruthRecord)r.DataBoundItem).InternalId));
                // The page box shows the page.
                var page = DesignerHost.Field<ToolStripTextBox>(panel, "txtCurrentPage");
                Assert.True(TextRenderer.MeasureText(page.Text, page.Font).Width <= page.TextBox.ClientSize.Width, "page box " + page.TextBox.Bounds);

                // "1" is in cust-1's internal ID and in every external ID (101 to 103): each record shows once.
                DesignerHost.Field<ToolStripTextBox>(panel, "txtTruthSearch").Text = "1";
                DesignerHost.Field<ToolStripButton>(panel, "btnTruthSearch").PerformClick();
                Assert.Equal(new[] { "cust-1", "cust-2", "cust-3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((TruthRecord)r.DataBoundItem).InternalId));
            }
        }
    }
}
