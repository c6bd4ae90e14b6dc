/*
 * Runs application startup in a fixed order on the calling thread: settings upgrade, task library
 * creation, runtime folders, files and variables, and license data. After these come the
 * databases, logging, a license check, command-line variables and background expiry mails. Each
 * step runs after the ones listed before it. For example, the databases are opened only after
 * their settings are updated and the log tables are created. In non-UI mode, Load then runs the
 * workflow named by args[1]. Progress text goes to an optional splash label held in a static
 * field.
 */
using Internetware.Licensing;
using Internetware.Licensing.Objects;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;

namespace Quaberia.Core.Helpers
{
    public static class StartupHelper
    {
        /// <summary>
        /// Set by Load; null when no splash label is passed.
        /// </summary>
        private static Label _splashScreenLabel { get; set; }

        /// <summary>
        /// Label updates happen only in UI mode with a label present; otherwise
        /// UpdateSplashScreenLabelText returns at once.
        /// </summary>
        private static bool _canLogToSplashScreenLabel { get { return RunTime.UIMode && _splashScreenLabel != null; } }

        /// <summary>
        /// Runs the initialiser executable from the application folder with no shell and no window,
        /// and blocks until it exits.
        /// </summary>
        private static void LoadTaskLibrary()
        {
            string quaberiaInitialiserFile = Path.Combine(RunTime.ApplicationDirectory, "Quaberia.Initialiser.exe");

            UpdateSplashScreenLabelText("Running the Quaberia initialiser...");

            // Run the quaberia initialiser
            var si = new ProcessStartInfo();
            si.FileName = quaberiaInitialiserFile;
            si.UseShellExecute = false; // disable the shell in order to use the executable alone
            si.CreateNoWindow = true;   // hide the command window

            using (Process proc = Process.Start(si))
            {
                proc.WaitForExit();
            }
        }

        /// <summary>
        /// label may be null. In non-UI mode args[1] is the workflow path and args[2] an optional
        /// value passed to it. When the license check fails, Load returns early and the later steps
        /// do not run.
        /// </summary>
        public static void Load(string[] args, Label label = null)
        {
            _splashScreenLabel = label;

            UpdateSplashScreenLabelText("Upgrading settings...");

            // Settings upgrade required
            if (Properties.Settings.Default.SettingsUpgradeRequired)
            {
                // Upgrade copies the user settings saved by a previous application version.
                // Clearing the flag and saving means this runs only while the flag is set.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.SettingsUpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            // Load the task library (tasks)
            if (!File.Exists(RunTime.TaskLibraryFile))
            {
                // Runs only when RunTime.TaskLibraryFile does not exist yet.
                StartupHelper.LoadTaskLibrary();
            }

            UpdateSplashScreenLabelText("Loading the connection type cache...");

            var singleton = ConnectionTypeCache.Instance;
            // Reading Instance creates the cache at this point; ToString only makes use of the
            // value.
            singleton.ToString();

            UpdateSplashScreenLabelText("Setting the working directory...");

            RunTime.SetWorkingDirectory();

            UpdateSplashScreenLabelText("Creating directories...");

            RunTime.CreateDirectories();

            UpdateSplashScreenLabelText("Creating files...");

            RunTime.CreateFiles();

            UpdateSplashScreenLabelText("Loading global variables...");

            RunTime.LoadVariables();

            UpdateSplashScreenLabelText("Refreshing license data...");

            RunTime.RefreshLicenseData();

            UpdateSplashScreenLabelText("Updating database settings...");

            RunTime.UpdateDatabaseSettings();

            // Create the log database.
            UpdateSplashScreenLabelText("Creating log database...");

            bool logTablesCreated;
            // logTablesCreated is passed later to the log database upgrade.
            RunTime.CreateLogDatabase(out logTablesCreated);

            // Try and repair the databases
            UpdateSplashScreenLabelText("Upgrading SQL CE databases...");

            RunTime.UpgradeSqlCeDatabases();

            UpdateSplashScreenLabelText("Setting the truth instance...");

            // Both connections come from the connection manager; connection backs both the truth
            // instance and the Quaberia database below.
            var connection = DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetQuaberiaDatabaseConnection());
            var logConnection = DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetLogDatabaseConnection());
            // Shares the same open connection with the quaberia database used below.
            RunTime.SetTruthInstance(new Objects.Truth(new TruthCoreDatabase(connection)));

            using (var quaberiaDatabase = new QuaberiaDatabase(connection))
            {
                using (var logDatabase = new LogDatabase(logConnection))
                {
                    // Upgrade the log database
                    UpdateSplashScreenLabelText("Upgrading databases...");

                    quaberiaDatabase.Upgrade();
                    logDatabase.Upgrade(logTablesCreated);

                    // Initialise the logging
                    UpdateSplashScreenLabelText("Initializing...");

                    // These services use the log database and serve the rest of Load, including
                    // the workflow run in non-UI mode.
                    var logService = new LogService(new DatabaseLogRepository(logDatabase), new DefaultTimeProvider());
                    var reportingService = new ReportingService(new DatabaseReportingRepository(logDatabase));

                    // Set the ServicePointManager securityProtocol - helps with the Activeupdate.
                    RunTime.SetSecurityProtocols();


                    // Write the args for info.
                    for (int i = 0; i < args.Length; i++)
                    {
                        logService.Debug(string.Format("args[{0}] = {1}", i, args[i]), LogLevelEnum.Application);
                    }

                    logService.Debug(string.Format("Running in '{0}' mode", RunTime.UIMode ? "UI" : "NonUI"), LogLevelEnum.Application);

                    // Check licenceing
                    UpdateSplashScreenLabelText("Checking license...");

                    var result = new LicenseResult();

                    // Non-UI mode updates license data and checks once. The UI path also sets the
                    // security protocol, retries with a forced update when the result is invalid,
                    // and refreshes runtime license data after a valid result.
                    if (!RunTime.UIMode)
                    {
                        // Quaberia.exe running from command line, just update the license information if needed.
                        Manager.UpdateLicense(false, true, false);
                        result = Manager.CheckComponent("Quaberia.exe");
                    }
                    else
                    {
                        // Quaberia UI
                        ServicePointManager.SecurityProtocol = RunTime.GetSecurityProtocolType();

                        Manager.UpdateLicense();
                        result = Manager.CheckComponent("Quaberia.exe");

                        if (!result.IsValid)
                        {
                            Manager.UpdateLicense(true); // Force download new license info as we are warning the user that their license has expired.
                            result = Manager.CheckComponent("Quaberia.exe");
                        }

                        // We might have a new license.
                        if (result.IsValid)
                        {
                            RunTime.RefreshLicenseData();
                        }
                    }

                    if (!result.IsValid)
                    {
                        // No license, for UI or non UI.
                        if (RunTime.UIMode)
                        {
                            MessageBox.Show(result.Message ?? "Invalid License.", "Quaberia Licensing");
                        }

                        logService.Error(string.Format("Application not licensed: {0}", result.Message));
                        // Application.Exit only asks the message loops to close and then returns,
                        // so the explicit return is what stops the rest of startup.
                        Application.Exit();
                        return;
                    }

                    // Load in command line arguments.
                    RunTime.Variables.RemoveAll(v => v.Key.StartsWith("Command Line "));
                    for (int i = 0; i < args.Length; i++)
                    {
                        RunTime.Variables.Add(new Variable("Command Line " + i, new QuaberiaObject(args[i])));
                    }

                    // Async - Send emails for connections expiring.
                    System.Threading.Tasks.Task.Run(() => { RunTime.SendConnectionExpiryNotifications(); });

                    // Resolve the Sage 50 UK assemblies so they are loaded before The Connection Editor before being shown.
                    UpdateSplashScreenLabelText("Resolving Sage 50 UK assemblies...");

                    RunTime.ResolveAssemblies();

                    // Check size of the SQL CE Databases
                    UpdateSplashScreenLabelText("Checking SQL CE Database size...");

                    RunTime.CheckSdfSize();

                    if (!RunTime.UIMode)
                    {
                        // Example: args { "a", "orders.wkf", "42" } runs orders.wkf with a pass-in
                        // value of "42". With only two args, the pass-in object keeps its default
                        // value.
                        string workflow = args[1] ?? string.Empty;
                        // A path that IsRunnableFile rejects is logged, and no workflow runs.
                        if (RunTime.IsRunnableFile(workflow))
                        {
                            try
                            {
                                QuaberiaObject passInObject = new QuaberiaObject();
                                if (args.Length >= 3)
                                {
                                    passInObject.Value = args[2];
                                }

                                // NullProgress is used because there is no UI to show progress;
                                // errors from the run are logged, not rethrown.
                                RunTime.RunWorkflow(path: workflow, progress: new NullProgress(), log: logService, reportingService: reportingService, passInObject: passInObject);
                            }
                            catch (Exception exception)
                            {
                                logService.Error(exception);
                            }
                        }
                        else
                        {
                            logService.Error("Invalid workflow file '" + workflow + "'.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Messages longer than 60 characters are cut to 60 plus "...", so a 75-character message
        /// becomes 63 characters. Shorter ones get "..." appended unless they already end with it,
        /// so "Ready" shows as "Ready...".
        /// </summary>
        private static void UpdateSplashScreenLabelText(string message)
        {
            if (!_canLogToSplashScreenLabel)
            {
                return;
            }

            if (message.Length > 60)
            {
                message = message.Substring(0, 60) + "...";
            }
            else if (!message.EndsWith("..."))
            {
                message += "...";
            }

            _splashScreenLabel.Text = message;
            // Refresh repaints at once, which matters because startup blocks the UI thread between
            // updates.
            _splashScreenLabel.Refresh();
        }
    }
}
