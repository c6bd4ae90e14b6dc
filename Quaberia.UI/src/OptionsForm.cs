using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Extensions;
using Quaberia.Core.Forms;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Internet.Email.Objects;
using DatabaseTypeEnum = Quaberia.Core.Database.DatabaseTypeEnum;

namespace Quaberia.UI
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// {0} is filled with the area name, e.g. "data path" gives "Any changes made to the data
        /// path will not take into effect...".
        /// </summary>
        private const string Changes = "Any changes made to the {0} will not take into effect until Quaberia is restarted.";
        private const string QuaberiaOptions = "Quaberia Options";

        private bool _loaded;
        private AccessLevel _accessLevel;
        private bool _shouldCommit;

        /// <summary>
        /// Requires a selection; a null SelectedValue throws when unboxed to the enum.
        /// </summary>
        private DatabaseTypeEnum SelectedQuaberiaDbType
        {
            get { return (DatabaseTypeEnum)cmbQuaberiaDbType.SelectedValue; }
        }

        private DatabaseTypeEnum SelectedLogDbType
        {
            get { return (DatabaseTypeEnum)cmbLogDbType.SelectedValue; }
        }

        public OptionsForm()
        {
            RunTime.AssertUserAccess("Settings", AccessLevel.View, @"open the options form");
            InitializeComponent();
        }

        private void Options_Load(object sender, EventArgs e)
        {
            // Must be set before the database combo boxes are filled; their SelectedIndexChanged
            // handlers read it to enable controls.
            _accessLevel = RunTime.UserManager.AreaAccess("Settings");
            // The constructor admits Standard users. Anything below FullControl sees the values
            // but cannot change or save them.
            bool accessGranted = _accessLevel == AccessLevel.Manage;

            btnOk.Enabled = accessGranted;
            btnCreateSmtpConnection.Enabled = accessGranted;
            btnLogDbCreate.Enabled = accessGranted;
            btnLogDbMigrate.Enabled = accessGranted;
            btnQuaberiaDbCreate.Enabled = accessGranted;
            btnQuaberiaDbMigrate.Enabled = accessGranted;

            // Advanced
            chkDisableUILogging.Checked = Settings.Instance.DisableUILogging;
            chkDisableUILogging.Enabled = accessGranted;
            txtDataPath.Text = Settings.Instance.DataPath;
            txtDataPath.Enabled = accessGranted;
            chkDisableDebugMessages.Checked = !Settings.Instance.LogDebugMessages;
            chkDisableDebugMessages.Enabled = accessGranted;

            if (Settings.Instance.DoubleClickToRunWorkflow)
            {
                radioRunWorkflow.Checked = true;
            }
            else
            {
                radioEditWorkflow.Checked = true;
            }
            radioRunWorkflow.Enabled = accessGranted;
            radioEditWorkflow.Enabled = accessGranted;

            if (Settings.Instance.UseSystemDefaultFileEditor)
            {
                radioDefaultEditor.Checked = true;
            }
            else
            {
                radioQuaberiaEditor.Checked = true;
            }
            radioDefaultEditor.Enabled = accessGranted;
            radioQuaberiaEditor.Enabled = accessGranted;
            
            // SMTP
            try
            {
                LoadSmtpConnectionsToComboBox();
                cmbSmtpConnection.Enabled = accessGranted;
                txtSmtpFromAddress.Text = Settings.Instance.SmtpSendFromAddress;
                txtSmtpFromAddress.Enabled = accessGranted;
            }
            catch (Exception ex)
            {
                tbcOptions.TabPages.RemoveAt(1);
                MessageBox.Show(@"Could not load SMTP Connections: " + ex.Message);
            }

            LoadEncodingsToComboBox();
            cmbDefaultEncoding.Enabled = accessGranted;

            // SSL/TLS
            chkSsl3.Checked = Settings.Instance.UseSsl3;
            chkTls1.Checked = Settings.Instance.UseTls1;
            chkTls11.Checked = Settings.Instance.UseTls1_1;
            chkTls12.Checked = Settings.Instance.UseTls1_2;
            chkTls13.Checked = Settings.Instance.UseTls1_3;
            chkSsl3.Enabled = accessGranted;
            chkTls1.Enabled = accessGranted;
            chkTls11.Enabled = accessGranted;
            chkTls12.Enabled = accessGranted;
            chkTls13.Enabled = accessGranted;

            // Welcome page
            rbDefaultWelcomePage.Checked = Settings.Instance.ShowDefaultWelcomePage;
            // Always the inverse of the default page. The CheckedChanged this raises is silenced
            // because _loaded is still false.
            rbStatisticsWelcomePage.Checked = !rbDefaultWelcomePage.Checked;
            rbDefaultWelcomePage.Enabled = accessGranted;
            rbStatisticsWelcomePage.Enabled = accessGranted;

            // Connection Failure Notification
            chkSendConnectionFailureNotifications.Checked = Quaberia.Core.Settings.Instance.SendConnectionFailureNotifications;
            chkSendConnectionFailureNotifications.Enabled = accessGranted;

            // Database
            this.cmbQuaberiaDbType.SetEnumDataSource(typeof(DatabaseTypeEnum));
            this.cmbQuaberiaDbType.SelectedValue = (int)Settings.Instance.QuaberiaDatabaseType;
            this.cmbQuaberiaDbType.Enabled = accessGranted;

            this.txtQuaberiaDbConnectionString.Text = Settings.Instance.QuaberiaDatabaseConnectionString;
            this.txtQuaberiaDbConnectionString.Enabled = accessGranted;
            
            this.cmbLogDbType.SetEnumDataSource(typeof(DatabaseTypeEnum));
            this.cmbLogDbType.SelectedValue = (int)Settings.Instance.LogDatabaseType;
            this.cmbLogDbType.Enabled = accessGranted;

            this.txtLogDbConnectionString.Text = Settings.Instance.LogDatabaseConnectionString;
            this.txtLogDbConnectionString.Enabled = accessGranted;

            // Repository
            var selectedRepo = Settings.Instance.RepositoryEnabled;
            this.cmbRepository.SetEnumDataSource(typeof(RepositoryEnabledEnum));

            // RepositoryEnabled is used as an index into the enum entries, where 1 means enabled.
            // A value outside the list makes this setter throw ArgumentOutOfRangeException.
            this.cmbRepository.SelectedIndex = selectedRepo;
            this.cmbRepository.Enabled = accessGranted;
            this.btnCommitRepository.Enabled = this.btnDeleteRepository.Enabled = accessGranted && selectedRepo == 1;

            // Rest User Agent
            var userAgent = Settings.Instance.RestUserAgent;

            if (string.IsNullOrWhiteSpace(userAgent))
            {
                this.cmbRestUserAgent.SelectedIndex = 0;
            }
            else
            {
                this.cmbRestUserAgent.Text = userAgent;
            }

            if (XSLTBuilderHelper.IsInstalled)
            {
                gbXsltEditor.Visible = true;
                this.cbDisableXsltBuilder.Checked = Settings.Instance.DisableXsltBuilder;
            }

            // Set last. The change handlers that fire while controls are filled above must not
            // show restart messages or flag a commit.
            _loaded = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Keeps OK a no-op below FullControl even if the click arrives some other way than the
            // disabled button.
            if (_accessLevel != AccessLevel.Manage)
            {
                return;
            }

            // Only two SQL Server targets are compared, and only as exact text. Strings that
            // differ in spacing, case or key order still pass.
            if (SelectedQuaberiaDbType == DatabaseTypeEnum.SqlServer 
                && SelectedLogDbType == DatabaseTypeEnum.SqlServer 
                && txtQuaberiaDbConnectionString.Text == txtLogDbConnectionString.Text)
            {
                MessageBox.Show(this, @"Can't use the same connection string for both databases. Two separate databases are required.", QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string error;

            // Both connections must pass before anything is written. Any failure returns with
            // Settings untouched.
            if (!TestConnection(SelectedQuaberiaDbType, txtQuaberiaDbConnectionString.Text, true, out error))
            {
                MessageBox.Show(this, string.Format(@"Failed to connect to the Quaberia database: {0}", error), QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!TestConnection(SelectedLogDbType, txtLogDbConnectionString.Text, false, out error))
            {
                MessageBox.Show(this, string.Format(@"Failed to connect to the Log database: {0}", error), QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool showRestartMessage = true;

            // If the database settings have changed then show the restart message, even if no other settings have changed.
            if (Settings.Instance.QuaberiaDatabaseType != SelectedQuaberiaDbType 
                || Settings.Instance.QuaberiaDatabaseConnectionString != txtQuaberiaDbConnectionString.Text 
                || Settings.Instance.LogDatabaseType != SelectedLogDbType 
                || Settings.Instance.LogDatabaseConnectionString != txtLogDbConnectionString.Text)
            {
                // Cancel here aborts the whole save, including the non-database settings. Despite
                // its name, the flag means "proceed".
                showRestartMessage = MessageBox.Show(this, @"The database settings have changed, so Quaberia must be restarted. Click OK to continue.", QuaberiaOptions, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
            }

            if (showRestartMessage)
            {
                if (cmbSmtpConnection.SelectedItem != null)
                {
                    var connection = (SmtpConnection)cmbSmtpConnection.SelectedItem;

                    // The remote connection is stored as Guid.Empty. On load an empty id falls
                    // back to the first SmtpRemoteConnection, so it round-trips.
                    if (connection is SmtpRemoteConnection)
                    {
                        Settings.Instance.SmtpConnectionId = Guid.Empty;
                    }
                    else
                    {
                        Settings.Instance.SmtpConnectionId = connection.Id;
                    }
                }

                if (cmbDefaultEncoding.SelectedItem != null)
                {
                    // Stored by EncodingName, and LoadEncodingsToComboBox matches on the same
                    // property when reloading.
                    Settings.Instance.DefaultEncoding = ((Encoding)cmbDefaultEncoding.SelectedItem).EncodingName;
                }

                // Index 0 is the designer's generated-agent item and is stored as empty. An empty
                // or whitespace value selects index 0 again on load.
                if (cmbRestUserAgent.SelectedIndex == 0)
                {
                    Settings.Instance.RestUserAgent = string.Empty;
                }
                else
                {
                    Settings.Instance.RestUserAgent = this.cmbRestUserAgent.Text;
                }

                Settings.Instance.SmtpSendFromAddress = txtSmtpFromAddress.Text;
                Settings.Instance.DisableUILogging = chkDisableUILogging.Checked;
                Settings.Instance.DataPath = txtDataPath.Text;
                Settings.Instance.DoubleClickToRunWorkflow = radioRunWorkflow.Checked;
                Settings.Instance.UseSystemDefaultFileEditor = radioDefaultEditor.Checked;
                Settings.Instance.LogDebugMessages = !chkDisableDebugMessages.Checked;

                Settings.Instance.UseSsl3 = chkSsl3.Checked;
                Settings.Instance.UseTls1 = chkTls1.Checked;
                Settings.Instance.UseTls1_1 = chkTls11.Checked;
                Settings.Instance.UseTls1_2 = chkTls12.Checked;
                Settings.Instance.UseTls1_3 = chkTls13.Checked;

                Settings.Instance.ShowDefaultWelcomePage = rbDefaultWelcomePage.Checked;

                Settings.Instance.SendConnectionFailureNotifications = chkSendConnectionFailureNotifications.Checked;

                // When the XSLT builder is not installed the checkbox keeps its designer default
                // (unchecked), so OK stores false.
                Settings.Instance.DisableXsltBuilder = cbDisableXsltBuilder.Checked;

                Settings.Instance.RepositoryEnabled = this.cmbRepository.SelectedIndex;

                this.InitialCommit();

                // The database settings are written after InitialCommit, so a commit started here
                // runs while the stored database settings still hold the old values.
                Settings.Instance.QuaberiaDatabaseType = SelectedQuaberiaDbType;
                Settings.Instance.QuaberiaDatabaseConnectionString = txtQuaberiaDbConnectionString.Text;

                Settings.Instance.LogDatabaseType = SelectedLogDbType;
                Settings.Instance.LogDatabaseConnectionString = txtLogDbConnectionString.Text;

                try
                {
                    // Applies process-wide. If it throws, every setting above is already written,
                    // but DialogResult and Close are skipped and the dialog stays open.
                    ServicePointManager.SecurityProtocol = RunTime.GetSecurityProtocolType();
                    DialogResult = DialogResult.OK;
                    Close();

                    // Runs after Close, so DialogResult is already OK when the process restarts.
                    if (Settings.Instance.RestartRequired)
                    {
                        Application.Restart();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Failed to set SSL/TLS version: {0}", ex.Message));
                }
            }            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void txtDataPath_Leave(object sender, EventArgs e)
        {
            // Only a non-empty path that differs from the stored one triggers the notice. The
            // comparison is ordinal, so a change in case alone counts.
            if (!string.IsNullOrEmpty(txtDataPath.Text) && !txtDataPath.Text.Equals(Settings.Instance.DataPath))
            {
                AnyChangesMade(@"data path");
            }
        }

        private void OptionsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Process.Start("https://docs.example/workflow/documentation/" + "778-quaberia-options");
        }

        private void btnCreateSmtpConnection_Click(object sender, EventArgs e)
        {
            using (var cs = new ConnectionService())
            {
                using (var conForm = new ConnectionWizardForm(cs, typeof(SmtpConnection)))
                {
                    conForm.ShowDialog();

                    if (conForm.Connection != null)
                    {
                        cs.SaveConnection(conForm.Connection);
                    }
                }
            }

            // Reselects the stored connection, not the one just created.
            LoadSmtpConnectionsToComboBox();
        }
        
        private void btnTest_Click(object sender, EventArgs e)
        {
            if (cmbSmtpConnection.SelectedItem != null)
            {
                var error = string.Empty;
                if (!((SmtpConnection)cmbSmtpConnection.SelectedItem).TestConnection(out error))
                {
                    MessageBox.Show(string.Format(@"Test connection failed: {0}", error));
                }
                else
                {
                    MessageBox.Show(@"Test connection successful");
                }
            }
        }

        private void cmbSmtpConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSmtpConnection.SelectedItem != null)
            {
                // The remote connection cannot be tested here and takes no from-address.
                bool isInternalConnection = cmbSmtpConnection.SelectedItem is SmtpRemoteConnection;

                btnTest.Enabled = !isInternalConnection;
                txtSmtpFromAddress.Enabled = !isInternalConnection;
            }
        }

        private void LoadSmtpConnectionsToComboBox()
        {
            List<BaseSmtpConnection> connections;

            using (var cs = new ConnectionService())
            {
                connections = cs.GetConnectionsByType<BaseSmtpConnection>(false).OrderBy(con => con.Title).ToList();
            }

            cmbSmtpConnection.DataSource = connections;

            // Pumps pending window messages between binding and selecting, so other handlers can
            // run re-entrantly here.
            Application.DoEvents();

            var selectedConnectionId = Settings.Instance.SmtpConnectionId;
            BaseSmtpConnection selectedConnection = null;

            // Selection falls back in order: the stored id, the first SmtpRemoteConnection, then
            // the first entry. With an empty list nothing is selected.
            if (selectedConnectionId != Guid.Empty)
            {
                selectedConnection = connections.Where(con => con.Id == selectedConnectionId).FirstOrDefault();
            }

            if (selectedConnection == null)
            {
                selectedConnection = connections.Where(con => con is SmtpRemoteConnection).FirstOrDefault();
            }

            // If neither the built in connection or a selected connection was returned then just set the first one
            // in the list so that something is returned.
            if (selectedConnection == null)
            {
                selectedConnection = connections.FirstOrDefault();
            }

            cmbSmtpConnection.SelectedItem = selectedConnection;
        }

        private void LoadEncodingsToComboBox()
        {
            var encodings = new List<Encoding>();

            foreach (var encodingInfo in Encoding.GetEncodings())
            {
                encodings.Add(encodingInfo.GetEncoding());
            }

            // An array binds the display member through the Encoding type; Mono reads it from the
            // first item's own type for a list, which fails on items of other encoding types.
            this.cmbDefaultEncoding.DataSource = encodings.ToArray();
            this.cmbDefaultEncoding.DisplayMember = @"EncodingName";

            Application.DoEvents();

            var defaultEncodingName = Settings.Instance.DefaultEncoding;
            var encoding = encodings.Where(enc => enc.EncodingName == defaultEncodingName).FirstOrDefault();

            if (encoding != null)
            {
                this.cmbDefaultEncoding.SelectedItem = encoding;
            }
            else
            {
                // Also used when the stored name is empty or null.
                this.cmbDefaultEncoding.SelectedItem = Encoding.UTF8;
            }
        }

        private void rbStatisticsWelcomePage_CheckedChanged(object sender, EventArgs e)
        {
            AnyChangesMade(@"display");
        }

        private void AnyChangesMade(string type)
        {
            if (_loaded)
            {
                MessageBox.Show(this, string.Format(Changes, type), QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmbQuaberiaDbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_accessLevel == AccessLevel.Manage)
            {
                var sqlServerSelected = SelectedQuaberiaDbType == DatabaseTypeEnum.SqlServer;
                // Migration always reads from the SQL CE database (see the migrate handlers), so
                // it is offered only when another type is the target.
                var migrateEnabled = SelectedQuaberiaDbType != DatabaseTypeEnum.SqlCe;
                this.lblQuaberiaDbConnectionString.Enabled = sqlServerSelected;
                // Only SQL Server takes a connection string. SQL CE and SQLite use the fixed files
                // from RunTime.
                this.txtQuaberiaDbConnectionString.Enabled = sqlServerSelected;
                this.btnQuaberiaDbMigrate.Enabled = migrateEnabled;
            }
        }

        private void cmbLogDbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_accessLevel == AccessLevel.Manage)
            {
                var sqlServerSelected = SelectedLogDbType == DatabaseTypeEnum.SqlServer;
                var migrateEnabled = SelectedLogDbType != DatabaseTypeEnum.SqlCe;
                this.lblLogDbConnectionString.Enabled = sqlServerSelected;
                this.txtLogDbConnectionString.Enabled = sqlServerSelected;
                this.btnLogDbMigrate.Enabled = migrateEnabled;
            }
        }

        private void btnQuaberiaDbTest_Click(object sender, EventArgs e)
        {
            string error;

            if (TestConnection(SelectedQuaberiaDbType, txtQuaberiaDbConnectionString.Text, true, out error))
            {
                MessageBox.Show(this, "Connection successful.", "Test Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, error, "Test Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnLogDbTest_Click(object sender, EventArgs e)
        {
            string error;

            if (TestConnection(SelectedLogDbType, txtLogDbConnectionString.Text, false, out error))
            {
                MessageBox.Show(this, "Connection successful.", "Test Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, error, "Test Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// connectionString is ignored for SQL CE and SQLite; isQuaberiaDb picks which file is
        /// tested. Any other type fails with a message.
        /// </summary>
        private bool TestConnection(DatabaseTypeEnum dbType, string connectionString, bool isQuaberiaDb, out string error)
        {
            if (dbType == DatabaseTypeEnum.SqlCe)
            {
                return DatabaseConnectionHelper.TestSqlCeConnection((isQuaberiaDb ? RunTime.QuaberiaSdfFile : RunTime.LogSdfFile), out error);
            }
            else if (dbType == DatabaseTypeEnum.SqlServer)
            {
                return DatabaseConnectionHelper.TestSqlServerConnection(connectionString, out error);
            }
            else if (dbType == DatabaseTypeEnum.SQLite)
            {
                return DatabaseConnectionHelper.TestSQLiteConnection(isQuaberiaDb ? RunTime.QuaberiaDbFile : RunTime.LogDbFile, out error);
            }

            error = $"Testing of {dbType} connections is not implemented";
            return false;
        }

        private void btnQuaberiaDbCreate_Click(object sender, EventArgs e)
        {
            // Takes the returned string so a SQL Server catalog entered in the prompt ends up in
            // the box.
            txtQuaberiaDbConnectionString.Text = CreateDatabase(SelectedQuaberiaDbType, txtQuaberiaDbConnectionString.Text, true);
        }

        private void btnLogDbCreate_Click(object sender, EventArgs e)
        {
            txtLogDbConnectionString.Text = CreateDatabase(SelectedLogDbType, txtLogDbConnectionString.Text, false);
        }

        private string CreateDatabase(DatabaseTypeEnum dbType, string connectionString, bool isQuaberiaDb)
        {
            if (_accessLevel == AccessLevel.Manage)
            {
                try
                {
                    if (dbType == DatabaseTypeEnum.SqlCe)
                    {
                        var file = isQuaberiaDb ? RunTime.QuaberiaSdfFile : RunTime.LogSdfFile;

                        // An existing database file is never overwritten; the user gets an error
                        // instead.
                        if (!File.Exists(file))
                        {
                            DatabaseConnectionHelper.CreateSqlCeDatabase(file);

                            if (isQuaberiaDb)
                            {
                                QuaberiaDatabase.SqlCeUpgradeIfNeeded();
                            }
                            else
                            {
                                LogDatabase.SqlCeUpgradeIfNeeded();
                            }

                            using (var conn = isQuaberiaDb ?
                                                  DatabaseConnectionHelper.GetQuaberiaDatabaseSqlCeConnection() :
                                                  DatabaseConnectionHelper.GetLogDatabaseSqlCeConnection())
                            {
                                RunDbUpgrade(isQuaberiaDb, conn);
                            }

                            MessageBox.Show(this, $"Successfully created database '{Path.GetFileName(file)}'", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(this, $"The '{Path.GetFileName(file)}' database already exists", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (dbType == DatabaseTypeEnum.SqlServer)
                    {
                        // An empty SQL Server connection string does nothing and shows no message;
                        // the caller gets the empty string back.
                        if (!string.IsNullOrEmpty(connectionString))
                        {
                            // A malformed string throws ArgumentException here, which the catch
                            // below reports.
                            var builder = new SqlConnectionStringBuilder(connectionString);
                            var databaseName = builder.InitialCatalog;

                            if (string.IsNullOrEmpty(databaseName))
                            {
                                using (var form = new PrimitiveObjectForm())
                                {
                                    form.InputType = PrimitveObjectType.String;
                                    form.Text = "Enter the database name";
                                    form.StartPosition = FormStartPosition.CenterParent;
                                    if (form.ShowDialog(this) == DialogResult.OK)
                                    {
                                        databaseName = form.Value.ToString();
                                    }
                                }
                            }
                            else
                            {
                                // The catalog is removed for the creation call because a
                                // connection naming a database that does not exist yet fails to
                                // open. It is put back at 583 for the upgrade and the returned
                                // string.
                                builder.InitialCatalog = string.Empty;
                            }

                            var server = builder.ConnectionString;

                            DatabaseConnectionHelper.CreateSqlServerDatabase(server, databaseName);

                            builder.InitialCatalog = databaseName;

                            using (var conn = new SqlConnection(builder.ConnectionString))
                            {
                                RunDbUpgrade(isQuaberiaDb, conn);
                            }

                            MessageBox.Show(this, $"Successfully created database '{databaseName}'", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // The string comes back rebuilt by SqlConnectionStringBuilder, so
                            // keyword names and order can differ from what was typed (for example
                            // "Server" returns as "Data Source"). The same-string check in
                            // btnOk_Click compares this text exactly.
                            return builder.ConnectionString;
                        }
                    }
                    else if (dbType == DatabaseTypeEnum.SQLite)
                    {
                        var file = isQuaberiaDb ? RunTime.QuaberiaDbFile : RunTime.LogDbFile;

                        if (!File.Exists(file))
                        {
                            DatabaseConnectionHelper.CreateSQLiteDatabase(file);

                            using (var conn = isQuaberiaDb ?
                                                  DatabaseConnectionHelper.GetQuaberiaDatabaseSQLiteConnection() :
                                                  DatabaseConnectionHelper.GetLogDatabaseSQLiteConnection())
                            {
                                RunDbUpgrade(isQuaberiaDb, conn);
                            }

                            MessageBox.Show(this, $"Successfully created database '{Path.GetFileName(file)}'", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(this, $"The '{Path.GetFileName(file)}' database already exists", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Reached on failure, on an existing file, or below FullControl. The input is returned
            // unchanged, so the text box keeps its value.
            return connectionString;
        }

        /// <summary>
        /// The connection is owned by the caller's using block.
        /// </summary>
        private static void RunDbUpgrade(bool quaberiaDb, System.Data.Common.DbConnection connection)
        {
            if (quaberiaDb)
            {
                using (var db = new QuaberiaDatabase(connection, true))
                {
                    db.Upgrade();
                }
            }
            else
            {
                using (var db = new LogDatabase(connection, true))
                {
                    db.Upgrade();
                }
            }
        }

        private void btnQuaberiaDbMigrate_Click(object sender, EventArgs e)
        {
            if (_accessLevel == AccessLevel.Manage)
            {
                string error;
                // The source SQL CE file must be reachable first. An empty string is passed
                // because the SQL CE test ignores it.
                if (!TestConnection(DatabaseTypeEnum.SqlCe, string.Empty, true, out error))
                {
                    MessageBox.Show(this, $"Failed to connect to the Quaberia SQL CE database: {error}", QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Uses the type and text currently on screen, which need not be saved yet.
                using (var form = new DatabaseMigrationForm(true, SelectedQuaberiaDbType, txtQuaberiaDbConnectionString.Text))
                {
                    form.ShowDialog();
                }
            }
        }

        private void btnLogDbMigrate_Click(object sender, EventArgs e)
        {
            if (_accessLevel == AccessLevel.Manage)
            {
                string error;
                if (!TestConnection(DatabaseTypeEnum.SqlCe, string.Empty, false, out error))
                {
                    MessageBox.Show(this, $"Failed to connect to the Log SQL CE database: {error}", QuaberiaOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                using (var form = new DatabaseMigrationForm(false, SelectedLogDbType, txtLogDbConnectionString.Text))
                {
                    form.ShowDialog();
                }
            }
        }

        private void btnGitKraken_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://www.gitkraken.com/git-client");
        }

        private void btnSourceTree_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://www.sourcetreeapp.com/");
        }

        private void btnCommitRepository_Click(object sender, EventArgs e)
        {
            this._shouldCommit = true;
            this.InitialCommit();            
        }

        private void btnDeleteRepository_Click(object sender, EventArgs e)
        {
            var dialogResult = MessageBox.Show(this, @"Are you sure you would like to delete the entire Quaberia repository?",
                @"Delete Repository?", MessageBoxButtons.YesNo);

            if (dialogResult.Equals(DialogResult.Yes))
            {
                try
                {
                    // Recursive delete of the whole directory. A missing directory also throws and
                    // ends in the manual-delete message. RepositoryEnabled is left unchanged.
                    Directory.Delete(RunTime.RepositoryDirectory, true);
                    MessageBox.Show(this, @"Repository deleted.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "There was an error deleting the repository folder: " + ex.Message +
                                    "\n\nYou may have to delete the repository manually through windows explorer (" +
                                    RunTime.RepositoryDirectory + ") to complete the delete operation.");
                }
            }
        }


        private void InitialCommit()
        {
            // Runs only when the stored setting is 1 and a commit is pending. The flag is cleared
            // whatever the user answers, so answering No means OK will not ask again.
            if (Settings.Instance.RepositoryEnabled == 1 && this._shouldCommit)
            {
                var dialogResult = MessageBox.Show(this, @"Please confirm that you would like to action a full commit now?",
                    @"Full Commit?", MessageBoxButtons.YesNo);

                if (dialogResult.Equals(DialogResult.Yes))
                {
                    // The argument is true when the repository directory does not exist yet.
                    var form = new CommitForm(!Directory.Exists(RunTime.RepositoryDirectory));
                    form.ShowDialog(this);
                }

                this._shouldCommit = false;
            }
        }
        
        private void cmbRepository_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._loaded)
            {
                // Flags a pending full commit only when moving to index 1 from a different stored
                // value. Moving away again does not clear the flag; InitialCommit re-checks that
                // the stored value is still 1.
                if (this.cmbRepository.SelectedIndex == 1 && this.cmbRepository.SelectedIndex != Settings.Instance.RepositoryEnabled)
                {
                    this._shouldCommit = true;
                }

                // Written at once rather than on OK, so InitialCommit from the Commit button sees
                // the new value. Cancel does not undo this write.
                Settings.Instance.RepositoryEnabled = this.cmbRepository.SelectedIndex;
                this.btnCommitRepository.Enabled = this.btnDeleteRepository.Enabled = (this.cmbRepository.SelectedIndex == 1);
            }
        }
    }
}
