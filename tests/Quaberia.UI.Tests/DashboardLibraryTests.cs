using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DashboardServiceApi;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Api;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    public class DashboardLibraryTests
    {
        [Fact]
        public void LibraryDeleteRemovesADashboardFromTheServiceThenItsFileAndDeletingACloneOrACopyImportedWhileItsIdIsInUseLeavesTheOriginalThere()
        {
            var dashboard = new Workflow { Name = "Sales Board " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMutex = false };
            var builder = new DashboardWorkflowBuilder(dashboard);
            builder.AddPage(new SalesPage { Name = "Sales" });
            builder.AddPage(new SalesPage { Name = "Stock" });
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.DashboardDirectory, dashboard.Name + Quaberia.Core.Consts.DashboardExtension);
            SerializeHelper.Serialize(path, dashboard);
            var folder = "Imports " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Directory.CreateDirectory(Path.Combine(RunTime.DashboardDirectory, folder));
            var package = Path.Combine(WorkflowHost.NewFolder("package"), "board" + Quaberia.Core.Consts.WorkflowPackageExtension);
            WorkflowPackageHelper.ExportWorkflow(path, package, new BackgroundWorker { WorkerReportsProgress = true }, new MemoryLog());

            using (var service = new DashboardServiceStandIn())
            using (var host = new DesignerHost())
            using (new DialogAnswerer())
            {
                DashboardApiClient.UploadDashboard(new Dashboard { Id = builder.GetDashboardId() });
                var tree = DesignerHost.Field<TreeView>(DesignerHost.Find<LibraryPanel>(host.Designer).Single(), "tvLibrary");
                void Click(string node, string item, string parent = "My Dashboards")
                {
                    tree.SelectedNode = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == node && n.Parent.Text == parent);
                    tree.SelectedNode.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
                }

                Click(dashboard.Name, "Clone");
                Click(dashboard.Name + " 1", "Delete");
                Assert.False(File.Exists(Path.ChangeExtension(path, null) + " 1" + Quaberia.Core.Consts.DashboardExtension));
                Assert.Equal(new[] { builder.GetDashboardId() }, service.Dashboards.Keys);

                // A copy imported into another folder while the original stays gets new task ids, the dashboard's among them.
                ImportVerifyAndSearchTests.Import(host, folder, package, answerNo: false);
                var copy = RunTime.LoadWorkflow(Path.Combine(RunTime.DashboardDirectory, folder, Path.GetFileName(path)), new MemoryLog()).Workflow;
                Assert.NotEqual(builder.GetDashboardId(), new DashboardWorkflowBuilder(copy).GetDashboardId());
                Click(dashboard.Name, "Delete", folder);
                Assert.Equal(new[] { builder.GetDashboardId() }, service.Dashboards.Keys);

                Click(dashboard.Name, "Delete");
                Assert.Empty(service.Dashboards);
                Assert.False(File.Exists(path));
            }
        }

        [Fact]
        public void ADashboardOpensWithItsPageLibraryWhenTheTaskCatalogueNamesAPageWhoseAssemblyIsGone()
        {
            var dashboard = new Workflow { Name = "Sales Board " + Guid.NewGuid().ToString("N").Substring(0, 6), UseMutex = false };
            new DashboardWorkflowBuilder(dashboard).AddPage(new SalesPage { Name = "Sales" });
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.DashboardDirectory, dashboard.Name + Quaberia.Core.Consts.DashboardExtension);
            SerializeHelper.Serialize(path, dashboard);
            var catalogue = RunTime.TaskLibraryFile;
            var previous = File.Exists(catalogue) ? File.ReadAllBytes(catalogue) : null;
            try
            {
                var system = new SystemInfo { Name = "Sales Dashboards", Type = "Sales" };
                SerializeHelper.Serialize(catalogue, new List<TaskInfo>
                {
                    new TaskInfo { Name = "Sales", TaskType = "Dashboards", System = system, TypeName = typeof(SalesPage).FullName, AssemblyName = typeof(SalesPage).Assembly.FullName },
                    new TaskInfo { Name = "Stock", TaskType = "Dashboards", System = system, TypeName = "Quaberia.Uninstalled.StockPage", AssemblyName = "Quaberia.Uninstalled" }
                }, "Tasks");
                using (var host = new DesignerHost(path))
                {
                    Assert.IsType<DashboardEditor>(host.Designer.Editor);
                    Assert.Equal(new[] { "Sales" }, DesignerHost.Find<DashboardLibrary>(host.Designer).Single().TaskList.Select(t => t.Name));
                }
            }
            finally
            {
                if (previous == null) File.Delete(catalogue); else File.WriteAllBytes(catalogue, previous);
            }
        }
    }
}
