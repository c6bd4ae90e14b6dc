using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    /// <summary>A task that puts out three customer records.</summary>
    public class ImportCustomersTask : Task
    {
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            InCount = OutCount = 3;
            LastResult = ResultCode.Success;
            return input;
        }
    }

    /// <summary>A dashboard page with nothing to fetch.</summary>
    public class SalesPage : BaseDashboardTask
    {
        public override DashboardPageSettings DashboardSettings { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class StartPageAndDashboardTests
    {
        [Fact]
        public void StartPageCountsTheRecordsThatRunsPutOutOfTheKindMostRecorded()
        {
            var settings = Quaberia.Core.Settings.Instance;
            var welcome = settings.ShowDefaultWelcomePage;
            try
            {
                // The default setting: the start page shows.
                settings.ShowDefaultWelcomePage = true;
                var path = WorkflowHost.Save("Customers " + Guid.NewGuid().ToString("N").Substring(0, 6), new ImportCustomersTask { Name = "Import customers" });
                using (var host = new DesignerHost(path))
                {
                    host.Click("run");
                    host.Click("run");
                }

                using (var host = new DesignerHost())
                {
                    var panel = DesignerHost.Find<StartPageStatisticsPanel>(host.Designer).Single();
                    string Label(string name) => DesignerHost.Field<Label>(panel, name).Text;
                    Assert.Equal(new[] { "Customers Today", "6", "Customers This Month", "6", "All Customers", "6" }, new[] { Label("lblToday"), Label("lblTodayNo"), Label("lblThisMonth"), Label("lblThisMonthNo"), Label("lblTotal"), Label("lblTotalNo") });
                    var type = DesignerHost.Field<ToolStripComboBox>(panel, "cmbType");
                    Assert.Equal("Customers", type.SelectedItem);

                    type.SelectedItem = "Suppliers";
                    Assert.Equal(new[] { "Suppliers Today", "0" }, new[] { Label("lblToday"), Label("lblTodayNo") });
                }
            }
            finally
            {
                settings.ShowDefaultWelcomePage = welcome;
            }
        }

        [Fact]
        public void DashboardEditorOpensAPageAddsAnElementFromTheLibraryAndSavesIt()
        {
            var page = new SalesPage { Name = "Sales" };
            var dashboard = new Workflow { Name = "Sales " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMutex = false };
            new DashboardWorkflowBuilder(dashboard).AddPage(page);
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.DashboardDirectory, dashboard.Name + Quaberia.Core.Consts.DashboardExtension);
            SerializeHelper.Serialize(path, dashboard);

            using (var host = new DesignerHost(path))
            {
                var editor = Assert.IsType<DashboardEditor>(host.Designer.Editor);
                var tile = DesignerHost.Find<DashboardPageControl>(editor).Single();
                Assert.Equal("Sales", tile.Page.Name);

                // Double clicking the page opens it; the library then lists the elements a page can take.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, new object[] { EventArgs.Empty });
                var library = DesignerHost.Find<DashboardLibrary>(host.Designer).Single();
                var tree = DesignerHost.Find<TreeView>(library).Single();
                var node = DesignerTests.Nodes(tree.Nodes).First(n => n.Tag is DashboardElementInfo info && info.Type == typeof(QuaberiaObjectDashboardElement));
                tree.SelectedNode = node;
                node.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add to Page").PerformClick();
                Assert.True(editor.IsModified);

                host.Click("save");
                var saved = new DashboardWorkflowBuilder(RunTime.LoadWorkflow(path, new MemoryLog()).Workflow).Pages.Single();
                Assert.IsType<QuaberiaObjectDashboardElement>(saved.DashboardSettings.Elements.Single());

                // A new page needs a licence that allows more tasks; without one it is refused.
                using (var answers = new DialogAnswerer())
                {
                    var info = new TaskInfo { Name = "Sales", TypeName = typeof(SalesPage).FullName, AssemblyName = typeof(SalesPage).Assembly.FullName };
                    editor.AddItemFromTaskLibrary(new TreeNode("Sales") { Tag = info }, null);
                    Assert.Contains(answers.Messages, m => m.StartsWith("You have reached the maximum number of Tasks that you can add to a Workflow with your current license."));
                }
                Assert.Single(DesignerHost.Find<DashboardPageControl>(editor));
            }
        }

        [Fact]
        public void DeletingAPageBeforeTheOpenOneKeepsTheOpenPagesElementsOnItWhenSaved()
        {
            var dashboard = new Workflow { Name = "Regions " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMutex = false };
            var builder = new DashboardWorkflowBuilder(dashboard);
            foreach (var name in new[] { "North", "South", "West" }) builder.AddPage(new SalesPage { Name = name });
            builder.Pages[1].DashboardSettings.Elements.Add(new QuaberiaObjectDashboardElement());
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.DashboardDirectory, dashboard.Name + Quaberia.Core.Consts.DashboardExtension);
            SerializeHelper.Serialize(path, dashboard);

            using (var host = new DesignerHost(path))
            using (new DialogAnswerer())
            {
                var editor = Assert.IsType<DashboardEditor>(host.Designer.Editor);
                var tiles = DesignerHost.Find<DashboardPageControl>(editor).ToList();
                // South is opened, then North is selected on the Dashboard tab and deleted.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tiles[1], new object[] { EventArgs.Empty });
                DesignerHost.Field<TabControl>(editor, "tabControl").SelectTab("dashboardTab");
                tiles[0].Focus();
                DesignerHost.Field<ToolStripButton>(editor, "btnDeletePage").PerformClick();
                host.Click("save");
            }
            var saved = new DashboardWorkflowBuilder(RunTime.LoadWorkflow(path, new MemoryLog()).Workflow).Pages;
            Assert.Equal(new[] { "South", "West" }, saved.Select(p => p.Name));
            Assert.Equal(new[] { 1, 0 }, saved.Select(p => p.DashboardSettings.Elements.Count));
        }
    }
}
