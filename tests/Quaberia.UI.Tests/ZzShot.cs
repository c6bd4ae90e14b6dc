using System; using System.IO; using System.Linq; using System.Windows.Forms; using Quaberia.Core; using Quaberia.Core.Helpers; using Quaberia.Dashboards.Core.Objects; using Quaberia.Tests.Shared; using Xunit;
namespace Quaberia.UI.Tests {
public class ZzShot { [Fact] public void Shot() {
  var page = new SalesPage { Name = "Sales" }; var dashboard = new Workflow { Name = "Shot", UseMutex = false }; new DashboardWorkflowBuilder(dashboard).AddPage(page);
  WorkflowHost.Init(); var path = Path.Combine(RunTime.DashboardDirectory, "Shot.zdb"); SerializeHelper.Serialize(path, dashboard);
  using (var host = new DesignerHost(path)) {
    for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
    System.Diagnostics.Process.Start("import", "-window root /tmp/dash1.png").WaitForExit();
    var tabs = DesignerHost.Find<TabControl>((Control)host.Designer.Editor).First(); tabs.SelectedIndex = 2;
    for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
    System.Diagnostics.Process.Start("import", "-window root /tmp/dash2.png").WaitForExit();
  } } } }
