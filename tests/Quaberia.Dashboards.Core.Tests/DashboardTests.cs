using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DashboardServiceApi;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Api;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Dashboards.Core.Tests
{
    /// <summary>A dashboard page of custom values, run as the connector dashboards run theirs.</summary>
    public class ValuesDashboard : BaseDashboardTask
    {
        public override DashboardPageSettings DashboardSettings { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = GenerateDashboard();
            return new QuaberiaObject();
        }
    }

    public class DashboardTests
    {
        private static ValuesDashboard Page(string folder, string title, params (string Title, QuaberiaObject Value)[] values)
        {
            var page = new ValuesDashboard { OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, Path.Combine(folder, title + ".html")) };
            page.DashboardSettings.Title = title;
            page.DashboardSettings.Elements.AddRange(values.Select(v => new QuaberiaObjectDashboardElement { Title = v.Title, Value = v.Value }));
            return page;
        }

        private static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        [Fact]
        public void DashboardLoopWritesEachPageWithItsValuesAndLinksThePagesInACircle()
        {
            var folder = WorkflowHost.NewFolder("dashboard");
            var loop = new DashboardLoopContainerTask();
            loop.Tasks.Add(Page(folder, "Sales", ("Orders today", Text("25000")), ("Status", Text("On target"))));
            loop.Tasks.Add(Page(folder, "Stock", ("Lines low", Text("12"))));
            loop.Tasks.Add(new Quaberia.Tasks.SetVariable { VariableKey = "page", VariableValue = Text("Stock") });

            var (workflow, log) = WorkflowHost.SaveAndRun("dashboard", null, loop);

            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            var sales = File.ReadAllText(Path.Combine(folder, "Sales.html"));
            var stock = File.ReadAllText(Path.Combine(folder, "Stock.html"));
            Assert.Contains("Orders today", sales);
            Assert.Contains("25k", sales);
            Assert.Contains("On target", sales);
            Assert.Contains("url=Stock.html", sales);
            Assert.Contains("Lines low", stock);
            Assert.Contains("url=Sales.html", stock);
            Assert.Equal("Stock", (string)workflow.LastOutput);
        }

        [Fact]
        public void PageStopsAtAnElementWhoseValueFailsAndWritesNoFile()
        {
            var folder = WorkflowHost.NewFolder("dashboard-fail");
            var loop = new DashboardLoopContainerTask();
            loop.Tasks.Add(Page(folder, "Sales", ("Orders today", Text("25000")), ("Returns", new QuaberiaObject(QuaberiaObjectType.StaticValue, "@ReturnsToday.Count") { UseRazorEngine = true })));

            var (workflow, log) = WorkflowHost.SaveAndRun("dashboard-fail", null, loop);

            Assert.Equal(ResultCode.Fail, ((DashboardLoopContainerTask)workflow.Tasks[0]).Tasks[0].LastResult);
            Assert.Contains("Failed to get the value of the 'Returns' element.", log.Errors);
            Assert.False(File.Exists(Path.Combine(folder, "Sales.html")));
        }

        [Fact]
        public void ServerRenderedDashboardIsNotUploadedWithoutALicenceAndTheServiceKeepsThePagesItRenderedUnderItsId()
        {
            var folder = WorkflowHost.NewFolder("dashboard-server");
            var builder = new DashboardWorkflowBuilder(new Workflow());
            builder.AddPage(Page(folder, "Sales", ("Orders today", Text("25000"))));
            builder.AddPage(Page(folder, "Stock", ("Lines low", Text("12"))));

            using (var service = new DashboardServiceStandIn())
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("dashboard-server", null, builder.Workflow.Tasks[0]);

                Assert.Equal(ResultCode.Fail, workflow.Tasks[0].LastResult);
                Assert.Contains(log.Errors, e => e.Contains("Not licensed"));
                Assert.Empty(Directory.GetFiles(folder));
                Assert.Empty(service.Requests);

                // The upload that a run reaches only past the licence read, of the pages as this run rendered them.
                var run = new DashboardWorkflowBuilder(workflow);
                var rendered = typeof(BaseDashboardTask).GetProperty("DashboardPage", BindingFlags.NonPublic | BindingFlags.Instance);
                DashboardApiClient.UploadDashboard(new Dashboard { Id = run.GetDashboardId(), Pages = run.Pages.Select(p => (DashboardPage)rendered.GetValue(p)).ToList() });
                var pages = service.Dashboards[run.GetDashboardId()].Element("Pages").Elements().ToList();
                Assert.Equal(new[] { "Sales", "Stock" }, pages.Select(p => (string)p.Element("Title")));
                Assert.Equal(new[] { "Orders today", "25k" }, pages[0].Element("Elements").Descendants().Where(e => !e.HasElements).Select(e => e.Value));
            }
        }
    }
}
