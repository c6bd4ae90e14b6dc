/*
 * Downloads a connector manifest, shows its connectors in a grid and lets the user install,
 * uninstall or upgrade them by downloading and running installer executables. Load creates the
 * connectors folder, downloads the manifest there, deserializes it, sorts it by name and builds
 * one grid row per connector with the Connector kept in the row's Tag. A selection change hides
 * the detail panel and starts the BackgroundWorker, which reads the selected row into _connector;
 * its completion calls LoadConnector. LoadConnector then calls LoadCountry, which calls
 * LoadVersion, and each step narrows _installer before the button text and labels are computed
 * from it. _hasChanged records any successful change so closing the form can offer to start the
 * main application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.ConnectorManager.IntegrationConverters;
using Quaberia.ConnectorManager.Interfaces;
using Quaberia.ConnectorManager.Model;
using Quaberia.ConnectorManager.Properties;
using Version = Quaberia.ConnectorManager.Model.Version;

namespace Quaberia.ConnectorManager
{
    public class ConnectorManager : Form
    {
        #region Fields
        
        /// <summary>
        /// Fixed folder that receives the downloaded manifest; installers are saved wherever each
        /// installer's InstallFile points, not necessarily here.
        /// </summary>
        internal const string ConnectorsDirectory = @"C:\Program Files (x86)\Quaberia Software\Quaberia\2.0\Connectors";
        
        internal const string ConnectorsFileName = "connectors.xml";

        /// <summary>
        /// Replaced from the manifest on every load and then sorted by Name; the grid rows hold
        /// these same Connector objects in their Tag.
        /// </summary>
        private List<Connector> _connectors { get; set; } = new List<Connector>();

        /// <summary>
        /// Target of Install and Uninstall: the connector itself when it has no countries,
        /// otherwise the Version chosen for the selected country. Set by LoadConnector, LoadCountry
        /// and cmbVersions_SelectedIndexChanged; the casts to Version elsewhere depend on the
        /// country case having set it.
        /// </summary>
        private IInstaller _installer { get; set; } 
        
        /// <summary>
        /// Connector shown in the detail panel; starts as an empty Connector, becomes the first
        /// sorted connector on load, then follows the right-clicked or selected row.
        /// </summary>
        private Connector _connector { get; set; } = new Connector();

        /// <summary>
        /// Default target for the documentation links; LoadConnector always overwrites it for a
        /// connector without countries, while LoadCountry overwrites it only when the country's URL
        /// is non-empty.
        /// </summary>
        private string _documentationUrl { get; set; } = "https://docs.vendor.example/";

        /// <summary>
        /// Set only after a successful install or uninstall and never cleared, so one change is
        /// enough for FormClosing to offer the launch prompt.
        /// </summary>
        private bool _hasChanged;

        private bool _showRunQuaberiaMessage { get; set; } = true;

        #endregion

        #region Runtime

        public ConnectorManager()
        {
            InitializeComponent();
        }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Also run again by F5, so every step must be repeatable: the manifest is re-downloaded
        /// and overwritten, and the menu and rows are rebuilt. Each failing step shows a message,
        /// closes the form and returns, so nothing after it runs.
        /// </summary>
        private void ConnectorManager_Load(object sender, EventArgs e)
        {
            // The designer gave this column a default image for null cells; clearing it makes rows
            // whose installed cell has no Value draw blank.
            dgvConnectors.Columns[ConnectorsDataGridViewCells.IsInstalledCellIndex].DefaultCellStyle.NullValue = null;

            var connectorsFile = Path.Combine(ConnectorsDirectory, ConnectorsFileName);
            
            try
            {
                // DownloadFile needs the target folder to exist, so it is created first.
                CreateDirectories(connectorsFile);
            }
            catch (Exception)
            {
                MessageBox.Show(this, $"The connector manager could not be opened as the directory '{Path.GetDirectoryName(connectorsFile)}' does not exist and could not be creeated.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                Close();

                return;
            }
            
            try
            {
                WebClient webClient = new WebClient();

                // The server copy always replaces the local connectors.xml, and the file read
                // below is that fresh copy.
                webClient.DownloadFile(@"https://downloads.vendor.example/files/connectors/connectors.xml", connectorsFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    $"The connector manager could not be opened as the manifest file could not be retrieved from the server.\n\n{GetExceptionMessage(ex)}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                Close();

                return;
            }
            
            try
            {
                using (var connectorsFileStream = File.OpenRead(connectorsFile))
                {
                // Any failure here, including a malformed manifest, falls to the catch below,
                // which shows the innermost exception's message.
                _connectors = SerializeStreamHelper.Deserialize<List<Connector>>(connectorsFileStream, "Connectors");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"The connector manager could not be opened.\n\n{GetExceptionMessage(ex)}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                Close();

                return;
            }

            // Item order matters: the ConnectorsContextMenuStrip indexes count the "-" separators
            // (Install 0, Uninstall 1, Documentation 3, Request support 4, Run 6), so moving an
            // item here means updating those constants.
            var connectorsContextMenuStrip = new ContextMenuStrip();

            connectorsContextMenuStrip.Items.Add("Install", null, connectorsContextMenuStrip_InstallClick);
            connectorsContextMenuStrip.Items.Add("Uninstall", null, connectorsContextMenuStrip_UninstallClick);
            connectorsContextMenuStrip.Items.Add("-");
            connectorsContextMenuStrip.Items.Add("Documentation", null, connectorsContextMenuStrip_DocumentationClick);
            connectorsContextMenuStrip.Items.Add("Request support", null, connectorsContextMenuStrip_RequestSupportClick);
            connectorsContextMenuStrip.Items.Add("-");
            connectorsContextMenuStrip.Items.Add("Run Quaberia...", null, connectorsContextMenuStrip_RunQuaberiaClick);

            dgvConnectors.ContextMenuStrip = connectorsContextMenuStrip;

            // Sorting before the rows are built makes both the grid order and the default first
            // connector follow alphabetical Name.
            _connectors = _connectors
                .OrderBy(c => c.Name)
                .ToList();
            
            // Needed because F5 reruns this handler; without it every refresh would append a
            // second copy of each row.
            dgvConnectors.Rows.Clear();

            for (var i = 0; i < _connectors.Count; i++)
            {
                Connector connector = _connectors[i];

                // The first sorted connector becomes the initial detail view; with an empty
                // manifest _connector keeps whatever it held before.
                if (i == 0) _connector = connector;

                var dataGridViewRow = new DataGridViewRow();

                var iconCell = new DataGridViewImageCell
                {
                    Value = GetIcon(connector.Name)
                };

                var nameCell = new DataGridViewTextBoxCell
                {
                    Value = connector.Name
                };

                // Left with no Value when the connector is not installed, so it draws empty
                // because of the NullValue cleared above.
                var isInstalledCell = new DataGridViewImageCell();

                if (connector.IsInstalled)
                {
                    isInstalledCell.Value = Resources.ok;
                }
                
                // Cell order has to match ConnectorsDataGridViewCells: icon 0, name 1, installed
                // 2.
                dataGridViewRow.Cells.Add(iconCell);
                dataGridViewRow.Cells.Add(nameCell);
                dataGridViewRow.Cells.Add(isInstalledCell);

                // Handlers map a row back to its connector only through this Tag.
                dataGridViewRow.Tag = connector;
                
                dgvConnectors.Rows.Add(dataGridViewRow);
            }
            
            // Fills the detail panel for the first connector without waiting for a selection
            // event.
            LoadConnector();
        }

        private void ConnectorManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // KeyPreview is set on the form, so F5 reaches this handler even while the grid
                // has focus.
                ConnectorManager_Load(sender, e);
            }
        }

        private void ConnectorManager_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            LaunchDocumentation();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvConnectors_SelectionChanged(object sender, EventArgs e)
        {
            // Changes arriving while the worker is busy are dropped, but the worker reads the
            // selection only after its half-second pause, so a change made during the pause is
            // still picked up.
            if (!worker.IsBusy)
            {
                // we're now loading stuff
                lblCountry.Visible = cmbCountries.Visible = false;
                
                // The detail controls stay hidden and the loading image shown until
                // worker_RunWorkerCompleted calls LoadConnector, whose Toggle() call shows them
                // again.
                Toggle(false);
                pbLoadingGIF.Visible = true;
                
                worker.RunWorkerAsync();
            }
        }

        private void dgvConnectors_MouseDown(object sender, MouseEventArgs e)
        {
            // we need to detect when the user right clicks with the mouse
            // so we can show our context menu strip so firstly, lets
            // see if the cursor hit test is on a row and it is  a right
            // that is being pressed...

            var hit = dgvConnectors.HitTest(e.X, e.Y);
            
            if (e.Button == MouseButtons.Right && hit.RowIndex >= 0 && dgvConnectors.Rows.Count >= hit.RowIndex + 1)
            {
                // okay, the hit test found a row and it is where the
                // cursor is so we'll clear all the current selected
                // rows in the grid first...

                dgvConnectors.ClearSelection();

                // this is the bit that makes sure the only row selected
                // is the one that has the right mouse cursor over it...

                if (dgvConnectors.Rows.Count >= hit.RowIndex + 1)
                {
                    dgvConnectors.Rows[hit.RowIndex].Selected = true;
                }

                // now we can get the data bound object in this row and setup
                // our context menu strip as appropriate...
                
                _connector = (Connector)dgvConnectors.SelectedRows[0].Tag;

                // have a look at our context menu strip now and see which buttons
                // need to be enabled or disabled...

                if (_connector.IsInstalled)
                {
                    // Install or Uninstall is enabled from the connector's IsInstalled, not from
                    // the version picked in the detail panel.
                    dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.InstallIndex].Enabled = false;
                    dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.UninstallIndex].Enabled = true;
                }
                else
                {
                    dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.InstallIndex].Enabled = true;
                    dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.UninstallIndex].Enabled = false;
                }
            }
            else
            {
                // this matches what menu strip items we expect to have
                // enabled when there is no row to work with...

                dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.InstallIndex].Enabled = false;
                dgvConnectors.ContextMenuStrip.Items[ConnectorsContextMenuStrip.UninstallIndex].Enabled = false;
            }
        }

        /// <summary>
        /// Rebinds the versions for the newly chosen country and resets _installer through
        /// LoadCountry.
        /// </summary>
        private void cmbCountries_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCountry();
        }

        private void cmbVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_connector.HasCountries)
            {
                // Finds the single Version whose Number equals the chosen item parsed as a double
                // within the chosen country; Single throws if there are zero or several matches.
                // LoadCountry rebinding the version list can also raise this handler.
                _installer = _connector.Countries.Single(c => c.Name == $"{cmbCountries.SelectedItem}").Versions
                    .Single(v => v.Number == double.Parse($"{cmbVersions.SelectedItem}"));
            }
            
            LoadVersion();
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // No install or uninstall is attempted while a process named by IsQuaberiaRunning
            // exists.
            if (IsQuaberiaRunning())
            {
                MessageBox.Show(
                    "You cannot make changes to your installation whilst Quaberia is running.\n\nPlease make sure all schedules are disabled and close all instances of Quaberia before continuing.",
                    "Quaberia running",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                return;
            }

            if (_connector.HasCountries)
            {
                // For country connectors the button's text chooses the action;
                // UpdateInstallButtonText sets it, and any text other than Install or Uninstall
                // (that is, Update) means an upgrade.
                if (btnInstall.Text == ButtonText.Install)
                {
                    Install();
                }
                else if (btnInstall.Text == ButtonText.Uninstall)
                {
                    Uninstall();
                }
                else
                {
                    // Assumes exactly one installed version across all of the connector's
                    // countries; Single throws otherwise.
                    var currentVersion = _connector.Countries.SelectMany(c => c.Versions).Single(v => v.IsInstalled);

                    var upgrade = MessageBox.Show($"You are about to upgrade to a new version of {_connector.Name}.\n\nIf you click 'Yes', {currentVersion.Number} will be uninstalled and {((Version)_installer).Number} will be installed.\n\nFurthermore, your integrations will be upgraded to the new version.\n\nAre you sure you want to upgrade?",
                        "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (upgrade == DialogResult.Yes)
                    {
                        // The old version is uninstalled with isUpgrade so the panel is not
                        // reloaded midway. The new version is installed only if the old one now
                        // reports not installed, and currentVersion is passed so Install can
                        // convert integrations.
                        Uninstall(currentVersion, true);

                        if (!currentVersion.IsInstalled)
                        {
                            Install(true, currentVersion);
                        }
                    }
                }
            }
            else
            {
                // Connectors without countries simply toggle on the current installed state.
                if (_installer.IsInstalled)
                {
                    Uninstall();
                }
                else
                {
                    Install();
                }   
            }
        }

        private void linklblDocumentation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchDocumentation();
        }

        private void linklblSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchSupportRequest();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread; the pause lets a burst of selection changes settle before
            // the selected row is read.
            Thread.Sleep(TimeSpan.FromSeconds(0.5));

            if( dgvConnectors.SelectedRows.Count > 0 )
            {
                // With no selected row _connector keeps its previous value, so LoadConnector
                // redraws the last connector.
                _connector = (Connector) dgvConnectors.SelectedRows[0].Tag;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so updating controls here is
        /// done on the UI thread.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pbLoadingGIF.Visible = false;

            LoadConnector();
        }

        private void ConnectorManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_hasChanged)
            {
                // Asked only when _hasChanged is set; answering No just lets the form close.
                var results = MessageBox.Show(Messages.LaunchQuaberia, "Launch Quaberia?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (results == DialogResult.Yes) LaunchQuaberia();
            }
        }

        private void connectorsContextMenuStrip_DocumentationClick(object sender, EventArgs e)
        {
            LaunchDocumentation();
        }

        /// <summary>
        /// Same running-process guard as the button; Install acts on the current _installer, which
        /// for country connectors is the version chosen in the panel.
        /// </summary>
        private void connectorsContextMenuStrip_InstallClick(object sender, EventArgs e)
        {
            if (IsQuaberiaRunning())
            {
                MessageBox.Show("You cannot make changes to your installation whilst Quaberia is running.\n\nPlease make sure all schedules are disabled and close all instances of Quaberia before continuing.", "Quaberia running", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Install();
        }

        private void connectorsContextMenuStrip_RequestSupportClick(object sender, EventArgs e)
        {
            LaunchSupportRequest();
        }

        private void connectorsContextMenuStrip_RunQuaberiaClick(object sender, EventArgs e)
        {
            LaunchQuaberia();
        }

        private void connectorsContextMenuStrip_UninstallClick(object sender, EventArgs e)
        {
            if (IsQuaberiaRunning())
            {
                MessageBox.Show("You cannot make changes to your installation whilst Quaberia is running.\n\nPlease make sure all schedules are disabled and close all instances of Quaberia before continuing.", "Quaberia running", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Uninstall();
        }

        #endregion

        #region Worker methods

        /// <summary>
        /// Takes the parent folder of the given path and creates it, including any missing parent
        /// folders, when it does not exist.
        /// </summary>
        private void 

            CreateDirectories(string file)
        {
            string directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
        }
        
        /// <summary>
        /// Recurses to the innermost exception and returns only its message; for an exception
        /// wrapping another, the inner one's text is shown and the outer text is dropped.
        /// </summary>
        private string GetExceptionMessage(Exception ex)
        {
            var result = ex.Message;

            if ( ex.InnerException != null )
            {
                result = GetExceptionMessage(ex.InnerException);
            }

            return result;
        }
            
        private Image GetIcon(string name)
        {
            // Spaces and parentheses become underscores to form the resource key; for example "Foo
            // (UK)" becomes "Foo__UK_".
            var resourceName = name.Replace(" ", "_").Replace("(", "_").Replace(")", "_") ?? "";
            var icon = Resources.ResourceManager.GetObject(resourceName);

            // Connectors with no matching resource fall back to the "App" resource.
            if (icon == null) return Resources.ResourceManager.GetObject("App") as Image;

            // A resource found under the key must be an Icon, because the cast here requires it.
            return ((Icon) icon).ToBitmap();
        }
        
        private string GetLicense(string license)
        {            
            // Keeps the text at most 31 characters: a 33-character name becomes its first 28
            // characters plus "..." (28 + 3 = 31), while 31 characters or fewer pass unchanged.
            return license.Length > 31 ? $"{license.Substring(0, 28)}..." : license;
        }

        /// <summary>
        /// Downloads the installer from InstallURL to InstallFile, runs it, waits for it to exit
        /// and then rereads IsInstalled. Success needs both a non-positive exit code and
        /// IsInstalled true afterwards. Only then are the panel and the grid's tick refreshed, and
        /// integrations converted on an upgrade.
        /// </summary>
        private void Install(bool isUpgrade = false, Version currentVersion = null)
        {
            // we'll attempt to install the file the installer property
            // points to as unto our system...

            Cursor = Cursors.WaitCursor;

            var exitCode = false;
            var installed = false;
            var msg = "";

            // InstallFile is both the download target and the executable that is started, so its
            // folder is created first.
            var file = _installer.InstallFile;

            try
            {
                CreateDirectories(file);
                
                var webClient = new WebClient();
                webClient.DownloadFile(_installer.InstallURL, file);
                webClient.Dispose();

                // WaitForExit blocks the UI thread until the installer closes; the wait cursor is
                // the only feedback meanwhile.
                using (Process exeProcess = Process.Start(file))
                {
                    exeProcess.WaitForExit();

                    exitCode = exeProcess.ExitCode > 0;
                }

                // Success is judged by the installer's own IsInstalled check after the run, not by
                // the download or start succeeding.
                installed = _installer.IsInstalled;
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access-denied errors get a hint appended; every other exception shows only its
                // own message.
                msg = ex.Message + "\n\nTry closing Quaberia and running as an administrator";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                // Resets the cursor whether the download and run succeeded or threw.
                Cursor = Cursors.Default;
            }

            // A positive exit code skips this whole block, so the method ends without a message or
            // any UI change.
            if (!exitCode)
            {
                if (!installed)
                {
                    // A clean exit that still leaves the installer not installed gets a generic
                    // message naming the connector.
                    if (string.IsNullOrEmpty(msg)) msg = $"There was a problem installing the {_connector.Name} connector.";

                    MessageBox.Show(this, msg, $"Error installing {_connector.Name}", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }

                _hasChanged = true;

                // The panel reload recomputes the button text and installed label from the new
                // state.
                LoadConnector();

                // as we know that we installed okay, we can just update the
                // image in our row right now to show user - can't do this
                // from LoadConnector as we don't have the directly row alignment
                // but here we do...

                dgvConnectors.SelectedRows[0].Cells[ConnectorsDataGridViewCells.IsInstalledCellIndex].Value = Resources.ok;

                // Integrations are converted only on an upgrade of this one connector name, from
                // the old version's SearchTerm to the new version's.
                if (isUpgrade && _connector.Name == "Sage 50 North America")
                {
                    var oldSearchTerm = currentVersion.SearchTerm;
                    var newSearchTerm = ((Version)_installer).SearchTerm;

                    // lets find our integrations...
                    if ((string)cmbCountries.SelectedItem == "CA")
                    {
                        // The country selected as "CA" uses the CA converter; every other country
                        // uses the US converter.
                        var converter =
                            new IntegrationConverter<Sage50CAIntegrationConverter>(
                                new Sage50CAIntegrationConverter(oldSearchTerm, newSearchTerm));
                        converter.Convert();
                    }
                    else
                    {
                        var converter =
                            new IntegrationConverter<Sage50USIntegrationConverter>(
                                new Sage50USIntegrationConverter(oldSearchTerm, newSearchTerm));

                        converter.Convert();
                    }
                }
            }
        }

        private bool IsQuaberiaRunning()
        {
            // The lookup is by exact process name, so any running instance blocks changes.
            var processes = Process.GetProcessesByName("Quaberia");

            return processes != null && processes.Any();
        }

        private void LaunchDocumentation()
        {
            // Starts the URL through the shell, which opens it in the default handler.
            Process.Start(_documentationUrl);
        }

        private void LaunchSupportRequest()
        {
            // Opens a mail draft through the shell with the current connector's name in the
            // subject.
            Process.Start($"mailto:support@vendor.example?subject=Please can you help me with {_connector.Name}?");
        }

        private void LaunchQuaberia()
        {
            // Starts the main application from a fixed install path.
            Process.Start(@"C:\Program Files (x86)\Quaberia Software\Quaberia\2.0\Quaberia.exe");
        }

        /// <summary>
        /// Chooses one of two layouts by HasCountries. Without countries the version list is
        /// disabled and _installer is the connector itself; with countries the country list is
        /// bound and LoadCountry picks _installer. Description and license are filled last, once
        /// _installer has been settled.
        /// </summary>
        private void LoadConnector()
        {
            lblCountry.Visible = cmbCountries.Visible = _connector.HasCountries;
            
            // Shows every detail control; UpdateInstalledLabel may hide the installed row again
            // afterwards.
            Toggle();

            if (!_connector.HasCountries)
            {
                lblVersion.Location = new Point(Locations.WithoutCountries.VersionsHeaderLabelX, Locations.WithoutCountries.VersionsHeaderLabelY);
                cmbVersions.Location = new Point(Locations.WithoutCountries.VersionsDropDownX, Locations.WithoutCountries.VersionsDropDownY);
                btnInstall.Location = new Point(Locations.WithoutCountries.InstallButtonX, Locations.WithoutCountries.InstallButtonY);
                lblDescription.Location = new Point(Locations.WithoutCountries.DescriptionHeaderLabelX, Locations.WithoutCountries.DescriptionHeaderLabelY);
                lblDescriptionValue.Location = new Point(Locations.WithoutCountries.DescriptionValueLabelX, Locations.WithoutCountries.DescriptionValueLabelY);
                lblLicense.Location = new Point(Locations.WithoutCountries.LicenseHeaderLabelX, Locations.WithoutCountries.LicenseHeaderLabelY);
                lblLicenseValue.Location = new Point(Locations.WithoutCountries.LicenseValueLabelX, Locations.WithoutCountries.LicenseValueLabelY);
                lblInstalled.Location = new Point(Locations.WithoutCountries.InstalledHeaderLabelX, Locations.WithoutCountries.InstalledHeaderLabelY);
                lblInstalledValue.Location = new Point(Locations.WithoutCountries.InstalledValueLabelX, Locations.WithoutCountries.InstalledValueLabelY);

                lblCountry.Visible = false;
                cmbCountries.Visible = false;
                cmbVersions.Enabled = false;
                // Unbinding clears the version list left over from a previously shown country
                // connector.
                cmbVersions.DataSource = null;

                // A connector without countries is its own installer, so the button and installed
                // label below read from it.
                _installer = _connector;
                _documentationUrl = _connector.DocumentationURL;
                
                UpdateInstallButtonText();
                UpdateInstalledLabel();
            }
            else
            {
                lblVersion.Location = new Point(Locations.WithCountries.VersionsHeaderLabelX, Locations.WithCountries.VersionsHeaderLabelY);
                cmbVersions.Location = new Point(Locations.WithCountries.VersionsDropDownX, Locations.WithCountries.VersionsDropDownY);
                btnInstall.Location = new Point(Locations.WithCountries.InstallButtonX, Locations.WithCountries.InstallButtonY);
                lblDescription.Location = new Point(Locations.WithCountries.DescriptionHeaderLabelX, Locations.WithCountries.DescriptionHeaderLabelY);
                lblDescriptionValue.Location = new Point(Locations.WithCountries.DescriptionValueLabelX, Locations.WithCountries.DescriptionValueLabelY);
                lblLicense.Location = new Point(Locations.WithCountries.LicenseHeaderLabelX, Locations.WithCountries.LicenseHeaderLabelY);
                lblLicenseValue.Location = new Point(Locations.WithCountries.LicenseValueLabelX, Locations.WithCountries.LicenseValueLabelY);
                lblInstalled.Location = new Point(Locations.WithCountries.InstalledHeaderLabelX, Locations.WithCountries.InstalledHeaderLabelY);
                lblInstalledValue.Location = new Point(Locations.WithCountries.InstalledValueLabelX, Locations.WithCountries.InstalledValueLabelY);

                lblCountry.Visible = true;
                cmbCountries.Visible = true;
                
                // Rebinding can raise SelectedIndexChanged and run LoadCountry before the
                // preferred country is chosen below.
                cmbCountries.DataSource = _connector.Countries.Select(c => c.Name).ToList();
                
                // if there is an installed version, we don't
                // want to hit the change lever as it will change
                // the version which we don't want

                if (_connector.Countries.Any(c => c.Versions.Any(v => v.IsInstalled)))
                {
                    cmbCountries.SelectedItem = _connector.Countries.First(c => c.Versions.Any(v => v.IsInstalled)).Name;
                }
                else
                {
                    cmbCountries.SelectedItem = _connector.Countries.First().Name;
                }

                // Called explicitly so _installer and the version list are set even when
                // SelectedItem did not change and no event fired.
                LoadCountry();
            }

            lblDescriptionValue.Text = _connector.Description;
            // Shows the chosen installer's file name, shortened by GetLicense to 31 characters at
            // most.
            lblLicenseValue.Text = GetLicense(_installer.QuaberiaWorkflowDLLFileName);
        }

        private void LoadCountry()
        {
            // Single requires exactly one country with the selected name; an unmatched selection
            // throws.
            var country = _connector.Countries.Single(c => c.Name == $"{cmbCountries.SelectedItem}");
                
            cmbVersions.Enabled = true;
            // Only the version numbers are bound; the handler for this list maps a number back to
            // its Version object.
            cmbVersions.DataSource = country.Versions.Select(v => v.Number).ToList();
            
            if (country.Versions.Any(v => v.IsInstalled))
            {
                // Single assumes at most one installed version per country; the installed version
                // is preselected so the button offers Uninstall rather than Update.
                cmbVersions.SelectedItem = country.Versions.Single(v => v.IsInstalled).Number;    
                _installer = country.Versions.Single(v => v.IsInstalled);
            }
            else
            {
                // With nothing installed the first listed version is the default target.
                _installer = country.Versions.First();
            }

            // An empty country URL leaves _documentationUrl at its earlier value.
            if (!string.IsNullOrEmpty(country.DocumentationURL))
            {
                _documentationUrl = country.DocumentationURL;
            }
            
            LoadVersion();
        }

        /// <summary>
        /// Refreshes the button, installed label and license for the current _installer; every
        /// caller must set _installer first.
        /// </summary>
        private void LoadVersion()
        {
            UpdateInstallButtonText();
            UpdateInstalledLabel();

            lblLicenseValue.Text = GetLicense(_installer.QuaberiaWorkflowDLLFileName);
        }

        /// <summary>
        /// Shows or hides the version, install, description, license and installed controls
        /// together; the country controls and the links are not affected.
        /// </summary>
        private void Toggle(bool visible = true)
        {
            lblVersion.Visible = cmbVersions.Visible = btnInstall.Visible = lblDescription.Visible =
                lblDescriptionValue.Visible = lblInstalled.Visible = lblInstalledValue.Visible = lblLicense.Visible = lblLicenseValue.Visible = visible;
        }

        /// <summary>
        /// Defaults to _installer when no installer is passed. It runs the uninstaller with
        /// "/SILENT", waits, and treats a non-positive exit code plus IsInstalled now false as
        /// success. On an upgrade the panel is left for the caller's Install to refresh.
        /// </summary>
        private void Uninstall(IInstaller installer = null, bool isUpgrade = false)
        {
            Cursor = Cursors.WaitCursor;

            if (installer == null)
            {
                installer = _installer;
            }
            
            var file = installer.UninstallFile;

            if (!File.Exists(file))
            {
                // Falls back to the same path with every "Connectors" replaced by "Extensions"
                // when the file is not at its listed location.
                file = file.Replace("Connectors", "Extensions");
            }

            var uninstalled = false;
            var exitCode = false;
            
            try
            {
                if (!File.Exists(file))
                {
                    MessageBox.Show(
                        this,
                        $"The uninstall file for this connector could not be found. We would recommend contacting our support team to remove this connector.\n\nYou can contact our support team via telephone on 01234 567890 or via email at support@vendor.example.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );

                    // Returning inside the try still runs the finally, so the cursor is reset.
                    return;
                }

                using (Process exeProcess = Process.Start(file, "/SILENT"))
                {
                    exeProcess.WaitForExit();

                    exitCode = exeProcess.ExitCode > 0;
                }

                // Success is judged by the installer's own IsInstalled check after the uninstaller
                // exits.
                uninstalled = !installer.IsInstalled;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"There was an error during the uninstall.\n\n{ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (uninstalled && !exitCode)
            {
                _hasChanged = true;
                
                if (!isUpgrade)
                {
                    LoadConnector();
                    
                    // as we know that we uninstalled okay, we can just blank out
                    // the image in our row right now to show user - can't do this
                    // from LoadConnector as we don't have the directly row alignment
                    // but here we do...

                    dgvConnectors.SelectedRows[0].Cells[ConnectorsDataGridViewCells.IsInstalledCellIndex].Value = null;
                }
            }
        }
        
        /// <summary>
        /// Sets the button text that btnInstall_Click reads as its command. For example, with
        /// 2019.1 installed in the selected country, choosing 2020.1 gives Update and choosing
        /// 2019.1 gives Uninstall. When the selected country has nothing installed, the text
        /// follows _installer.IsInstalled.
        /// </summary>
        private void UpdateInstallButtonText()
        {
            if (_connector.HasCountries)
            {
                if (_connector.Countries.Single(c => c.Name == $"{cmbCountries.SelectedItem}").Versions.Any(v => v.IsInstalled))
                {
                    // Looks across all countries; Single throws unless exactly one version
                    // anywhere is installed.
                    var currentVersion = _connector.Countries.SelectMany(c => c.Versions).Single(v => v.IsInstalled);

                    if (((Version)_installer).Number != currentVersion.Number)
                    {
                        btnInstall.Text = ButtonText.Update;
                    }
                    else
                    {
                        btnInstall.Text = ButtonText.Uninstall;
                    }
                }
                else
                {
                    btnInstall.Text = _installer.IsInstalled ? ButtonText.Uninstall : ButtonText.Install;
                }
            }
            else
            {
                btnInstall.Text = _installer.IsInstalled ? ButtonText.Uninstall : ButtonText.Install;
            }
        }

        private void UpdateInstalledLabel()
        {
            // When not installed, both installed labels are hidden and no file is read.
            if (!_installer.IsInstalled)
            {
                lblInstalled.Visible = false;
                lblInstalledValue.Visible = false;

                return;
            }
            
            lblInstalled.Visible = true;
            lblInstalledValue.Visible = true;
            // Shows the FileVersion of the installed QuaberiaWorkflowDLLFile, so that file must
            // exist whenever IsInstalled is true.
            lblInstalledValue.Text = FileVersionInfo.GetVersionInfo(_installer.QuaberiaWorkflowDLLFile).FileVersion;
        }

        #endregion
        #region Designer

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectorManager));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.connectorsPanel = new System.Windows.Forms.Panel();
            this.dgvConnectors = new System.Windows.Forms.DataGridView();
            this.icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isInstalled = new System.Windows.Forms.DataGridViewImageColumn();
            this.pbLoadingGIF = new System.Windows.Forms.PictureBox();
            this.connectorInfoPanel = new System.Windows.Forms.Panel();
            this.cmbCountries = new System.Windows.Forms.ComboBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblInstalledValue = new System.Windows.Forms.Label();
            this.lblInstalled = new System.Windows.Forms.Label();
            this.lblLicenseValue = new System.Windows.Forms.Label();
            this.lblLicense = new System.Windows.Forms.Label();
            this.linklblSupport = new System.Windows.Forms.LinkLabel();
            this.linklblDocumentation = new System.Windows.Forms.LinkLabel();
            this.lblDescriptionValue = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnInstall = new System.Windows.Forms.Button();
            this.cmbVersions = new System.Windows.Forms.ComboBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.connectorsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoadingGIF)).BeginInit();
            this.connectorInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectorsPanel
            // 
            this.connectorsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.connectorsPanel.Controls.Add(this.dgvConnectors);
            this.connectorsPanel.Location = new System.Drawing.Point(12, 12);
            this.connectorsPanel.Name = "connectorsPanel";
            this.connectorsPanel.Size = new System.Drawing.Size(463, 303);
            this.connectorsPanel.TabIndex = 1;
            // 
            // dgvConnectors
            // 
            this.dgvConnectors.AllowUserToAddRows = false;
            this.dgvConnectors.AllowUserToDeleteRows = false;
            this.dgvConnectors.AllowUserToResizeColumns = false;
            this.dgvConnectors.AllowUserToResizeRows = false;
            this.dgvConnectors.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvConnectors.BackgroundColor = System.Drawing.Color.White;
            this.dgvConnectors.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvConnectors.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvConnectors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnectors.ColumnHeadersVisible = false;
            this.dgvConnectors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.icon,
            this.name,
            this.isInstalled});
            this.dgvConnectors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConnectors.GridColor = System.Drawing.Color.White;
            this.dgvConnectors.Location = new System.Drawing.Point(0, 0);
            this.dgvConnectors.MultiSelect = false;
            this.dgvConnectors.Name = "dgvConnectors";
            this.dgvConnectors.ReadOnly = true;
            this.dgvConnectors.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvConnectors.RowHeadersVisible = false;
            this.dgvConnectors.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvConnectors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConnectors.ShowCellErrors = false;
            this.dgvConnectors.ShowCellToolTips = false;
            this.dgvConnectors.ShowEditingIcon = false;
            this.dgvConnectors.ShowRowErrors = false;
            this.dgvConnectors.Size = new System.Drawing.Size(463, 303);
            this.dgvConnectors.TabIndex = 0;
            this.dgvConnectors.SelectionChanged += new System.EventHandler(this.dgvConnectors_SelectionChanged);
            this.dgvConnectors.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvConnectors_MouseDown);
            // 
            // icon
            // 
            this.icon.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = resources.GetObject("dataGridViewCellStyle1.NullValue");
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(8, 5, 8, 5);
            this.icon.DefaultCellStyle = dataGridViewCellStyle1;
            this.icon.HeaderText = "Icon";
            this.icon.Name = "icon";
            this.icon.ReadOnly = true;
            this.icon.Width = 5;
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.name.DefaultCellStyle = dataGridViewCellStyle2;
            this.name.HeaderText = "Name";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // isInstalled
            // 
            this.isInstalled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.isInstalled.DefaultCellStyle = dataGridViewCellStyle3;
            this.isInstalled.HeaderText = "Is Installed";
            this.isInstalled.Name = "isInstalled";
            this.isInstalled.ReadOnly = true;
            this.isInstalled.Width = 5;
            // 
            // pbLoadingGIF
            // 
            this.pbLoadingGIF.Image = global::Quaberia.ConnectorManager.Properties.Resources.loading;
            this.pbLoadingGIF.Location = new System.Drawing.Point(108, 105);
            this.pbLoadingGIF.Name = "pbLoadingGIF";
            this.pbLoadingGIF.Size = new System.Drawing.Size(100, 75);
            this.pbLoadingGIF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLoadingGIF.TabIndex = 6;
            this.pbLoadingGIF.TabStop = false;
            this.pbLoadingGIF.Visible = false;
            // 
            // connectorInfoPanel
            // 
            this.connectorInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.connectorInfoPanel.BackColor = System.Drawing.Color.White;
            this.connectorInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.connectorInfoPanel.Controls.Add(this.cmbCountries);
            this.connectorInfoPanel.Controls.Add(this.lblCountry);
            this.connectorInfoPanel.Controls.Add(this.lblInstalledValue);
            this.connectorInfoPanel.Controls.Add(this.lblInstalled);
            this.connectorInfoPanel.Controls.Add(this.lblLicenseValue);
            this.connectorInfoPanel.Controls.Add(this.lblLicense);
            this.connectorInfoPanel.Controls.Add(this.linklblSupport);
            this.connectorInfoPanel.Controls.Add(this.linklblDocumentation);
            this.connectorInfoPanel.Controls.Add(this.lblDescriptionValue);
            this.connectorInfoPanel.Controls.Add(this.lblDescription);
            this.connectorInfoPanel.Controls.Add(this.btnInstall);
            this.connectorInfoPanel.Controls.Add(this.cmbVersions);
            this.connectorInfoPanel.Controls.Add(this.lblVersion);
            this.connectorInfoPanel.Controls.Add(this.pbLoadingGIF);
            this.connectorInfoPanel.Location = new System.Drawing.Point(481, 12);
            this.connectorInfoPanel.Name = "connectorInfoPanel";
            this.connectorInfoPanel.Size = new System.Drawing.Size(308, 303);
            this.connectorInfoPanel.TabIndex = 2;
            // 
            // cmbCountries
            // 
            this.cmbCountries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCountries.FormattingEnabled = true;
            this.cmbCountries.Location = new System.Drawing.Point(108, 23);
            this.cmbCountries.Name = "cmbCountries";
            this.cmbCountries.Size = new System.Drawing.Size(73, 21);
            this.cmbCountries.TabIndex = 15;
            this.cmbCountries.SelectedIndexChanged += new System.EventHandler(this.cmbCountries_SelectedIndexChanged);
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountry.Location = new System.Drawing.Point(11, 26);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(49, 13);
            this.lblCountry.TabIndex = 14;
            this.lblCountry.Text = "Country";
            // 
            // lblInstalledValue
            // 
            this.lblInstalledValue.AutoSize = true;
            this.lblInstalledValue.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstalledValue.Location = new System.Drawing.Point(105, 167);
            this.lblInstalledValue.Name = "lblInstalledValue";
            this.lblInstalledValue.Size = new System.Drawing.Size(40, 13);
            this.lblInstalledValue.TabIndex = 13;
            this.lblInstalledValue.Text = "2019.1";
            this.lblInstalledValue.Visible = false;
            // 
            // lblInstalled
            // 
            this.lblInstalled.AutoSize = true;
            this.lblInstalled.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstalled.Location = new System.Drawing.Point(11, 167);
            this.lblInstalled.Name = "lblInstalled";
            this.lblInstalled.Size = new System.Drawing.Size(51, 13);
            this.lblInstalled.TabIndex = 12;
            this.lblInstalled.Text = "Installed";
            this.lblInstalled.Visible = false;
            // 
            // lblLicenseValue
            // 
            this.lblLicenseValue.AutoSize = true;
            this.lblLicenseValue.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseValue.Location = new System.Drawing.Point(105, 142);
            this.lblLicenseValue.Name = "lblLicenseValue";
            this.lblLicenseValue.Size = new System.Drawing.Size(165, 13);
            this.lblLicenseValue.TabIndex = 11;
            this.lblLicenseValue.Text = "Quaberia.ERP.Sage50USV2019_1.dll";
            // 
            // lblLicense
            // 
            this.lblLicense.AutoSize = true;
            this.lblLicense.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicense.Location = new System.Drawing.Point(11, 142);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(45, 13);
            this.lblLicense.TabIndex = 10;
            this.lblLicense.Text = "License";
            // 
            // linklblSupport
            // 
            this.linklblSupport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linklblSupport.AutoSize = true;
            this.linklblSupport.Location = new System.Drawing.Point(96, 276);
            this.linklblSupport.Name = "linklblSupport";
            this.linklblSupport.Size = new System.Drawing.Size(85, 13);
            this.linklblSupport.TabIndex = 9;
            this.linklblSupport.TabStop = true;
            this.linklblSupport.Text = "Request support";
            this.linklblSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblSupport_LinkClicked);
            // 
            // linklblDocumentation
            // 
            this.linklblDocumentation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linklblDocumentation.AutoSize = true;
            this.linklblDocumentation.Location = new System.Drawing.Point(11, 276);
            this.linklblDocumentation.Name = "linklblDocumentation";
            this.linklblDocumentation.Size = new System.Drawing.Size(79, 13);
            this.linklblDocumentation.TabIndex = 8;
            this.linklblDocumentation.TabStop = true;
            this.linklblDocumentation.Text = "Documentation";
            this.linklblDocumentation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblDocumentation_LinkClicked);
            // 
            // lblDescriptionValue
            // 
            this.lblDescriptionValue.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescriptionValue.Location = new System.Drawing.Point(105, 91);
            this.lblDescriptionValue.Name = "lblDescriptionValue";
            this.lblDescriptionValue.Size = new System.Drawing.Size(189, 51);
            this.lblDescriptionValue.TabIndex = 4;
            this.lblDescriptionValue.Text = "This is an example of a long description that come from the manifest file.";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(11, 91);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(66, 13);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(219, 53);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // cmbVersions
            // 
            this.cmbVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersions.FormattingEnabled = true;
            this.cmbVersions.Location = new System.Drawing.Point(108, 55);
            this.cmbVersions.Name = "cmbVersions";
            this.cmbVersions.Size = new System.Drawing.Size(105, 21);
            this.cmbVersions.TabIndex = 1;
            this.cmbVersions.SelectedIndexChanged += new System.EventHandler(this.cmbVersions_SelectedIndexChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(11, 58);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(45, 13);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "Version";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnClose.Location = new System.Drawing.Point(714, 321);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // worker
            // 
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // ConnectorManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(801, 353);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.connectorInfoPanel);
            this.Controls.Add(this.connectorsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectorManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connector Manager";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ConnectorManager_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectorManager_FormClosing);
            this.Load += new System.EventHandler(this.ConnectorManager_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConnectorManager_KeyDown);
            this.connectorsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoadingGIF)).EndInit();
            this.connectorInfoPanel.ResumeLayout(false);
            this.connectorInfoPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// btnInstall_Click compares the button text against these values, so the displayed caption
        /// also serves as the button's command.
        /// </summary>
        internal static class ButtonText
        {
            #region Constants

            internal const string Install = "Install";
            internal const string Uninstall = "Uninstall";
            internal const string Update = "Update";

            #endregion
        }

        /// <summary>
        /// Indexes into the grid's context menu, counted in the order Load adds items, including
        /// the "-" separators.
        /// </summary>
        internal static class ConnectorsContextMenuStrip
        {
            #region Constants

            internal const int DocumentationIndex = 3;
            internal const int InstallIndex = 0;
            internal const int LaunchQuaberiaIndex = 6;
            internal const int RequestSupportIndex = 4;
            internal const int UninstallIndex = 1;

            #endregion
        }

        /// <summary>
        /// Column positions matching both the designer's column order and the order Load adds
        /// cells.
        /// </summary>
        internal static class ConnectorsDataGridViewCells
        {
            #region Constants

            internal const int IconCellIndex = 0;
            internal const int IsInstalledCellIndex = 2;
            internal const int NameCellIndex = 1;

            #endregion
        }

        /// <summary>
        /// Coordinates for the two detail-panel layouts LoadConnector switches between.
        /// </summary>
        internal static class Locations
        {
            #region Nested Types

            internal static class WithCountries
            {
                #region Constants

                internal const int CountriesDropDownX = 108;
                internal const int CountriesDropDownY = 23;
                internal const int CountriesHeaderLabelX = 11;
                internal const int CountriesHeaderLabelY = 26;
                internal const int DescriptionHeaderLabelX = 11;
                internal const int DescriptionHeaderLabelY = 91;
                internal const int DescriptionValueLabelX = 105;
                internal const int DescriptionValueLabelY = 91;
                internal const int InstallButtonX = 219;
                internal const int InstallButtonY = 55;
                internal const int InstalledHeaderLabelX = 11;
                internal const int InstalledHeaderLabelY = 167;
                internal const int InstalledValueLabelX = 105;
                internal const int InstalledValueLabelY = 167;
                internal const int LicenseHeaderLabelX = 11;
                internal const int LicenseHeaderLabelY = 142;
                internal const int LicenseValueLabelX = 105;
                internal const int LicenseValueLabelY = 142;
                internal const int VersionsDropDownX = 108;
                internal const int VersionsDropDownY = 55;
                internal const int VersionsHeaderLabelX = 11;
                internal const int VersionsHeaderLabelY = 58;
                #endregion
            }

            /// <summary>
            /// Each row sits 32 pixels higher than in WithCountries, taking the empty country row's
            /// place: versions label 58 to 26, description 91 to 59, license 142 to 110, installed
            /// 167 to 135. The install button also moves from 55 to 23.
            /// </summary>
            internal static class WithoutCountries
            {
                #region Constants

                internal const int VersionsDropDownX = 108;
                internal const int VersionsDropDownY = 23;
                internal const int VersionsHeaderLabelX = 11;
                internal const int VersionsHeaderLabelY = 26;

                internal const int InstallButtonX = 219;
                internal const int InstallButtonY = 23;
                internal const int DescriptionHeaderLabelX = 11;
                internal const int DescriptionHeaderLabelY = 59;
                internal const int DescriptionValueLabelX = 105;
                internal const int DescriptionValueLabelY = 59;
                internal const int InstalledHeaderLabelX = 11;
                internal const int InstalledHeaderLabelY = 135;
                internal const int InstalledValueLabelX = 105;
                internal const int InstalledValueLabelY = 135;
                internal const int LicenseHeaderLabelX = 11;
                internal const int LicenseHeaderLabelY = 110;
                internal const int LicenseValueLabelX = 105;
                internal const int LicenseValueLabelY = 110;

                #endregion
            }

            #endregion
        }

        internal static class Messages
        {
            #region Constants

            /// <summary>
            /// Shown by FormClosing only after a successful install or uninstall.
            /// </summary>
            internal const string LaunchQuaberia = "You have made changes to your Quaberia installation.\n\nWould you like to launch Quaberia?";

            #endregion
        }

        #endregion

        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel connectorsPanel;
        private System.Windows.Forms.DataGridView dgvConnectors;
        private System.Windows.Forms.DataGridViewImageColumn icon;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewImageColumn isInstalled;
        private System.Windows.Forms.Panel connectorInfoPanel;
        private System.Windows.Forms.Label lblInstalledValue;
        private System.Windows.Forms.Label lblInstalled;
        private System.Windows.Forms.Label lblLicenseValue;
        private System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.LinkLabel linklblSupport;
        private System.Windows.Forms.LinkLabel linklblDocumentation;
        private System.Windows.Forms.Label lblDescriptionValue;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.ComboBox cmbVersions;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cmbCountries;
        /// <summary>
        /// Its IsBusy state is the only guard against overlapping panel reloads.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.PictureBox pbLoadingGIF;

        #endregion
    }
}
