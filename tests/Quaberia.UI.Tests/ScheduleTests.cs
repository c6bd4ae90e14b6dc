using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    public class ScheduleTests
    {
        /// <summary>The start of the program that a schedule names: this assembly, an empty program.</summary>
        public static void Main()
        {
        }

        /// <summary>A domain started as the program (the schedule form names the entry assembly to run); one for the run, as Mono fails in a second one.</summary>
        private static readonly Lazy<AppDomain> Program = new Lazy<AppDomain>(() =>
        {
            var domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            domain.ExecuteAssembly(typeof(ScheduleTests).Assembly.Location);
            return domain;
        });

        /// <summary>Answers the schedule form that the action opens: checks it, picks a schedule or none, and gives a password on OK; or closes it without OK.</summary>
        private static void Schedule(System.Action open, bool recurring, Action<ScheduleForm> check = null, bool ok = true)
        {
            var licensed = typeof(RunTime).GetProperty("LicensedForNonUiMode");
            // As a licence that allows runs without the designer sets it.
            licensed.SetValue(null, true);
            Environment.SetEnvironmentVariable("TASK_SCHEDULER_FOLDER", Path.Combine(WorkflowHost.Init(), "Task Scheduler"));
            try
            {
                using (new DialogAnswerer()
                    .On<ScheduleForm>(form =>
                    {
                        check?.Invoke(form);
                        DesignerHost.Field<RadioButton>(form, recurring ? "rbRecurring" : "rbNever").Checked = true;
                        if (ok) DesignerHost.Field<Button>(form, "btnOk").PerformClick();
                        else form.Close();
                    })
                    .On<CredentialsDialog>(dialog =>
                    {
                        DesignerHost.Find<TextBox>(dialog).Single(t => t.UseSystemPasswordChar).Text = "secret";
                        ((Button)dialog.AcceptButton).PerformClick();
                    }))
                {
                    open();
                }
            }
            finally
            {
                licensed.SetValue(null, false);
            }
        }

        private static Microsoft.Win32.TaskScheduler.Task Task(string path)
        {
            using (var service = new TaskService()) return service.GetTask(path);
        }

        [Fact]
        public void DashboardScheduledEveryQuarterHourRunsTheFileAndIsRemovedWhenRunOnlyByHand() => Program.Value.DoCallBack(ScheduleDashboard);

        private static void ScheduleDashboard()
        {
            var dashboard = new Workflow { Name = "Stock " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMutex = false };
            new DashboardWorkflowBuilder(dashboard).AddPage(new SalesPage { Name = "Sales" });
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.DashboardDirectory, dashboard.Name + Quaberia.Core.Consts.DashboardExtension);
            SerializeHelper.Serialize(path, dashboard);

            using (var host = new DesignerHost(path))
            {
                void ClickSchedule() => DesignerHost.Field<ToolStripButton>(host.Designer.Editor, "btnSchedule").PerformClick();
                Schedule(ClickSchedule, true);
                var action = (ExecAction)Task(@"Quaberia\" + dashboard.Name).Definition.Actions.Single();
                Assert.Equal((Assembly.GetEntryAssembly().Location, "\"/r\" \"" + path + "\""), (action.Path, action.Arguments));

                string triggers = null;
                Schedule(ClickSchedule, false, form => triggers = DesignerHost.Field<TextBox>(form, "txtTriggers").Text);
                Assert.Equal(string.Format("At {0:t} on {0:d} - After triggered, repeat every 15 minutes indefinitely.", DateTime.Today), triggers);
                Assert.Null(Task(@"Quaberia\" + dashboard.Name));
            }
        }

        [Fact]
        public void ClosingTheScheduleFormWithoutOkLeavesNoSchedule() => Program.Value.DoCallBack(CloseUnconfirmed);

        private static void CloseUnconfirmed()
        {
            var name = "Hourly " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var path = WorkflowHost.Save(name, new ImportCustomersTask { Name = "Import customers" });

            using (var host = new DesignerHost(path))
            {
                Schedule(() => host.Click("schedule"), true, ok: false);
            }
            Assert.Null(Task(Path.Combine("Quaberia", name)));
        }

        [Fact]
        public void RenamingAFolderMovesTheScheduleOfItsWorkflow() => Program.Value.DoCallBack(RenameFolder);

        private static void RenameFolder()
        {
            var folder = "Sales " + Guid.NewGuid().ToString("N").Substring(0, 6);
            WorkflowHost.Init();
            Directory.CreateDirectory(Path.Combine(RunTime.WorkflowDirectory, folder));
            var path = WorkflowHost.Save(Path.Combine(folder, "Daily"), new ImportCustomersTask { Name = "Import customers" });

            using (var host = new DesignerHost(path))
            {
                Schedule(() => host.Click("schedule"), true);
                var library = DesignerHost.Find<LibraryPanel>(host.Designer).Single();
                var node = DesignerTests.Nodes(DesignerHost.Field<TreeView>(library, "tvLibrary").Nodes).Single(n => n.Text == folder);
                typeof(LibraryPanel).GetMethod("tvLibrary_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(library, new object[] { null, new NodeLabelEditEventArgs(node, folder + " Q2") });
            }
            Assert.Null(Task(Path.Combine("Quaberia", folder, "Daily")));
            var action = (ExecAction)Task(Path.Combine("Quaberia", folder + " Q2", "Daily")).Definition.Actions.Single();
            Assert.Equal("\"/r\" \"" + Path.Combine(RunTime.WorkflowDirectory, folder + " Q2", "Daily.wkf") + "\"", action.Arguments);
        }

        [Fact]
        public void DraggingAWorkflowOntoAFolderWithoutADataFolderMovesItsFileDataScheduleAndNode() => Program.Value.DoCallBack(DragOntoFolder);

        private static void DragOntoFolder()
        {
            var folder = "Weekly " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var name = "Orders " + Guid.NewGuid().ToString("N").Substring(0, 6);
            WorkflowHost.Init();
            Directory.CreateDirectory(Path.Combine(RunTime.WorkflowDirectory, folder));
            var path = WorkflowHost.Save(name, new ImportCustomersTask { Name = "Import customers" });
            File.WriteAllText(Path.Combine(RunTime.GetWorkingDirectory(path, true), "state.txt"), "run");
            var moved = Path.Combine(RunTime.WorkflowDirectory, folder, name + ".wkf");

            using (var host = new DesignerHost(path))
            {
                Schedule(() => host.Click("schedule"), true);
                var library = DesignerHost.Find<LibraryPanel>(host.Designer).Single();
                var tree = DesignerHost.Field<TreeView>(library, "tvLibrary");
                var node = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == name);
                var destination = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == folder);
                destination.EnsureVisible();
                var at = tree.PointToScreen(new System.Drawing.Point(destination.Bounds.X + 1, destination.Bounds.Y + 1));
                var drop = new DragEventArgs(new DataObject(new DragTreeTransport { DraggedTreeNode = node }), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move);
                typeof(LibraryPanel).GetMethod("tvLibrary_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(library, new object[] { tree, drop });
                Assert.Same(destination, node.Parent);
            }
            Assert.True(File.Exists(moved) && !File.Exists(path));
            Assert.Equal("run", File.ReadAllText(Path.Combine(RunTime.GetWorkingDirectory(moved, false), "state.txt")));
            Assert.Null(Task(Path.Combine("Quaberia", name)));
            var action = (ExecAction)Task(Path.Combine("Quaberia", folder, name)).Definition.Actions.Single();
            Assert.Equal(moved, Path.GetFullPath(action.Arguments.Split('"')[3]));
        }
    }
}
