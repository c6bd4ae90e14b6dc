// Drives the connector manager's form in this process, which trusts the download stand-in's
// certificate, against the stand-in served as https://downloads.vendor.example.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ConnectorDownloads;
using Quaberia.Tests.Shared;
using Xunit;
using ManagerForm = Quaberia.ConnectorManager.ConnectorManager;

namespace Quaberia.ConnectorManager.Tests
{
    public class ConnectorManagerTests
    {
        private const string Manifest = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Connectors>
  <Connector>
    <Name>WooCommerce</Name>
    <Description>Orders and products of a WooCommerce store.</Description>
    <InstallURL>https://downloads.vendor.example/files/connectors/woocommerce-setup.exe</InstallURL>
    <QuaberiaWorkflowDLLFileName>Quaberia.Ecommerce.WooCommerce.dll</QuaberiaWorkflowDLLFileName>
  </Connector>
  <Connector>
    <Name>HubSpot</Name>
    <Description>Contacts, companies and deals of a HubSpot portal.</Description>
    <InstallURL>https://downloads.vendor.example/files/connectors/hubspot-setup.exe</InstallURL>
    <QuaberiaWorkflowDLLFileName>Quaberia.CRM.HubSpot.dll</QuaberiaWorkflowDLLFileName>
  </Connector>
  <Connector>
    <Name>Shopify</Name>
    <Description>Orders, products and customers of a Shopify shop.</Description>
    <InstallURL>https://downloads.vendor.example/files/connectors/shopify-setup.exe</InstallURL>
    <QuaberiaWorkflowDLLFileName>Quaberia.Ecommerce.Shopify.dll</QuaberiaWorkflowDLLFileName>
  </Connector>
  <Connector>
    <Name>Sage 50 North America</Name>
    <Description>Sage 50 accounts in the US and Canada.</Description>
    <Countries>
      <Country>
        <Name>US</Name>
        <Versions>
          <Version><Number>2022.0</Number><SearchTerm>Sage50USV2022_0</SearchTerm><QuaberiaWorkflowDLLFileName>Quaberia.ERP.Sage50USV2022_0.dll</QuaberiaWorkflowDLLFileName></Version>
          <Version><Number>2023.0</Number><SearchTerm>Sage50USV2023_0</SearchTerm><QuaberiaWorkflowDLLFileName>Quaberia.ERP.Sage50USV2023_0.dll</QuaberiaWorkflowDLLFileName></Version>
        </Versions>
      </Country>
      <Country>
        <Name>CA</Name>
        <Versions>
          <Version><Number>2024.1</Number><SearchTerm>Sage50CAV2024_1</SearchTerm><QuaberiaWorkflowDLLFileName>Quaberia.ERP.Sage50CAV2024_1.dll</QuaberiaWorkflowDLLFileName></Version>
        </Versions>
      </Country>
    </Countries>
  </Connector>
</Connectors>";

        [Fact]
        public void ListsTheConnectorsShowsTheirDetailsDownloadsTheChosenInstallFileAndShowsRefusedDownloads()
        {
            var previousDirectory = Environment.CurrentDirectory;
            // Under Mono the form's C:\Program Files (x86)\... folders lie under the current directory.
            Environment.CurrentDirectory = WorkflowHost.NewFolder("connector-manager");
            try
            {
                using (var server = new ConnectorDownloadsStandIn())
                {
                    // No manifest on the server: the form says so and closes itself.
                    var shown = false;
                    var messages = new List<string>();
                    Show(messages, form => shown = true);
                    Assert.False(shown);
                    Assert.Equal(new[] { "Error: The connector manager could not be opened as the manifest file could not be retrieved from the server.\n\nThe remote server returned an error: (404) Not Found." }, messages);

                    var connectorsDirectory = (string)typeof(ManagerForm).GetField("ConnectorsDirectory", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    var programFolder = Path.GetDirectoryName(connectorsDirectory);
                    var workflowLibrary = typeof(Common.Serialization.SerializeStreamHelper).Assembly.Location;
                    File.Copy(workflowLibrary, Path.Combine(programFolder, "Quaberia.CRM.HubSpot.dll"));
                    File.Copy(workflowLibrary, Path.Combine(programFolder, "Quaberia.ERP.Sage50USV2022_0.dll"));
                    server.Files["connectors.xml"] = Encoding.UTF8.GetBytes(Manifest);
                    var setup = new byte[] { 0x4d, 0x5a, 1, 2, 3, 4 };
                    server.Files["shopify-setup.exe"] = setup;

                    var rows = new List<string>();
                    var details = new List<string>();
                    messages = new List<string>();
                    Show(messages,
                        form =>
                        {
                            rows.AddRange(Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + (r.Cells[2].Value != null ? " (installed)" : "")));
                            return Select(form, "HubSpot");
                        },
                        form => Details(form, details) && Select(form, "Sage 50 North America"),
                        form => Details(form, details) && Select(form, "Shopify"),
                        form => Details(form, details) && Install(form),
                        form => messages.Count == 1 && Select(form, "WooCommerce"),
                        form => Install(form),
                        form => messages.Count == 2);

                    Assert.Equal(new[] { "HubSpot (installed)", "Sage 50 North America (installed)", "Shopify", "WooCommerce" }, rows);
                    Assert.Equal(new[]
                    {
                        "Contacts, companies and deals of a HubSpot portal. | Quaberia.CRM.HubSpot.dll | installed 2024.4.1.0 | Uninstall | versions: ",
                        "Sage 50 accounts in the US and Canada. | Quaberia.ERP.Sage50USV2022_0... | installed 2024.4.1.0 | Uninstall | countries: US, CA (US) | versions: 2022, 2023 (2022)",
                        "Orders, products and customers of a Shopify shop. | Quaberia.Ecommerce.Shopify.dll | not installed | Install | versions: "
                    }, details);
                    // The install file is downloaded into the connectors folder; under Mono the backslashed path is not found to run it.
                    Assert.Equal(setup, File.ReadAllBytes(Path.Combine(connectorsDirectory.Replace('\\', '/'), "shopify-setup.exe")));
                    Assert.Equal(new[]
                    {
                        "Error installing Shopify: Cannot find the specified file",
                        "Error installing WooCommerce: The remote server returned an error: (404) Not Found."
                    }, messages);
                    Assert.Equal(new[] { "connectors.xml", "connectors.xml", "shopify-setup.exe", "woocommerce-setup.exe" }, server.Requests.Select(r => r.Path.Replace("/files/connectors/", "")));
                }
            }
            finally
            {
                Environment.CurrentDirectory = previousDirectory;
            }
        }

        /// <summary>
        /// Shows the form; a timer answers its message boxes, adding their titles and texts to the
        /// messages, and, while it loads nothing, runs each step until the step returns true, then
        /// closes the form (within a minute at most).
        /// </summary>
        private static void Show(List<string> messages, params Func<ManagerForm, bool>[] steps)
        {
            var answered = new HashSet<Form>();
            var queue = new Queue<Func<ManagerForm, bool>>(steps);
            using (var form = new ManagerForm())
            using (var timer = new Timer { Interval = 200 })
            {
                var worker = (BackgroundWorker)typeof(ManagerForm).GetField("worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var deadline = DateTime.Now.AddSeconds(60);
                timer.Tick += (s, e) =>
                {
                    if (DateTime.Now > deadline)
                    {
                        messages.Add($"Timed out with {queue.Count} steps left: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : " (hidden)"))));
                        Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                        form.Close();
                        return;
                    }
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm" && !answered.Contains(f));
                    if (box != null)
                    {
                        answered.Add(box);
                        messages.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = DialogResult.OK;
                    }
                    else if (form.Visible && !worker.IsBusy && Application.OpenForms.Count == 1)
                    {
                        if (queue.Count == 0) form.Close();
                        else if (queue.Peek()(form)) queue.Dequeue();
                    }
                };
                timer.Start();
                form.ShowDialog();
            }
        }

        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static DataGridView Grid(Control form) => Find<DataGridView>(form, "dgvConnectors");

        /// <summary>Selects the connector's row, as a click on it does; the form then loads its details.</summary>
        private static bool Select(Control form, string name)
        {
            var grid = Grid(form);
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == name).Selected = true;
            return true;
        }

        /// <summary>Clicks Install, after the step that sees the form again.</summary>
        private static bool Install(Control form)
        {
            form.BeginInvoke(new Action(Find<Button>(form, "btnInstall").PerformClick));
            return true;
        }

        /// <summary>Records what the details panel shows.</summary>
        private static bool Details(Control form, List<string> details)
        {
            var installed = Find<Label>(form, "lblInstalledValue");
            var countries = Find<ComboBox>(form, "cmbCountries");
            var versions = Find<ComboBox>(form, "cmbVersions");
            details.Add(string.Join(" | ",
                Find<Label>(form, "lblDescriptionValue").Text,
                Find<Label>(form, "lblLicenseValue").Text,
                installed.Visible ? "installed " + installed.Text : "not installed",
                Find<Button>(form, "btnInstall").Text)
                + (countries.Visible ? $" | countries: {string.Join(", ", countries.Items.Cast<object>())} ({countries.SelectedItem})" : "")
                + $" | versions: {string.Join(", ", versions.Items.Cast<object>())}" + (versions.Enabled ? $" ({versions.SelectedItem})" : ""));
            return true;
        }
    }
}
