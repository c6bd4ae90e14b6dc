/*
 * Entry point that picks between a headless run and the WinForms designer. In UI mode a login
 * dialog must succeed before anything else starts. Both paths register exception logging and start
 * library initialization in the background. The headless path then loads the workflow and
 * refreshes mail, while the UI path shows a splash screen, opens the main and log databases, and
 * runs the Designer. Every path closes all connections through the shared
 * DatabaseConnectionManager before leaving.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaberia.Authentication.UI;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Internet.Email.Objects;
using Quaberia.UI;
using Quaberia.App.Helpers;
using System.Runtime;
using Task = System.Threading.Tasks.Task;

namespace Quaberia.App
{
    static class Program
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int ShowWindowAsync(IntPtr hWnd, int swCommand);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int FindWindow(string ClassName, string WindowName);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int SetForegroundWindow(int hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int SwitchToThisWindow(IntPtr hWnd, Boolean someBool);

        [STAThread]
        static void Main(string[] args)
        {
            // For example, args {"/r", "job"} turns UI mode off. A lone "/r" fails the length
            // check and leaves UIMode as RunTime set it.
            if (args.Length >= 2 && args[0] == "/r") RunTime.UIMode = false;

            if (RunTime.UIMode)
            {
                // Turns off WinForms checks on control access from other threads. The splash below
                // is shown from a thread-pool task.
                Control.CheckForIllegalCrossThreadCalls = false;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                RunTime.LoadUserManager();

                DialogResult loginResult;
                using (var loginForm = new LoginForm(RunTime.UserManager))
                {
                    loginForm.AppName = "Quaberia Workflow";
                    loginForm.ShowIcon = true;
                    loginForm.ShowInTaskbar = true;
                    loginResult = loginForm.ShowDialog();
                    loginForm.Focus();
                }

                // Any result other than OK, including closing the dialog, exits here. This happens
                // before the exception handler is registered and before libraries are initialized.
                if (loginResult != DialogResult.OK)
                {
                    // User canceled login; reset connection manager and exit
                    DatabaseConnectionManager.Instance.CloseAllConnections();
                    return;
                }
            }

            // Register the global exception handler
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Initialize external libraries with assemblies
            Task.Run(() => InitializeHelper.InitializeLibraries());

            // Library initialization is not awaited, so it may still be running while either
            // branch below loads.
            if (!RunTime.UIMode)
            {
                // Sets the garbage collector to sustained low-latency mode, and only for the
                // headless run.
                GCSettings.LatencyMode = GCLatencyMode.SustainedLowLatency;
                // Wait blocks until the workflow has loaded. The mail refresh after it is also
                // waited for before Main goes on to close connections; a refresh that fails is
                // ignored, as it was when it was not waited for.
                Task.Run(() => StartupHelper.Load(args, null)).Wait();
                try
                {
                    Task.Run(() => RemoteConnectionHelper.RefreshRemoteConnections()).Wait();
                }
                catch (AggregateException)
                {
                }
            }
            else
            {
                // Wait blocks the main thread until the splash dialog closes. Only then are the
                // database connections opened.
                using (var splash = new Splash(args))
                    Task.Run(() => splash.ShowDialog()).Wait();

                // Initialize the database connections
                var connection = DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetQuaberiaDatabaseConnection());
                var logConnection = DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetLogDatabaseConnection());

                // Determine the file name parameter to open a Designer instance
                var openFile = string.Empty;
                // Only args[0] is considered, and only when RunTime.IsLoadableFile accepts it.
                // Otherwise the Designer receives an empty string.
                if (args.Length > 0 && RunTime.IsLoadableFile(args[0])) openFile = args[0];

                // Both database objects are disposed when Application.Run returns, which happens
                // after the Designer window closes.
                using (var database = new QuaberiaDatabase(connection))
                using (var logDatabase = new LogDatabase(logConnection))
                {
                    var logService = new LogService(new DatabaseLogRepository(logDatabase), new DefaultTimeProvider());
                    var reportingService = new ReportingService(new DatabaseReportingRepository(logDatabase));
                    Application.Run(new Designer(openFile, logService, reportingService));
                }
            }

            // Close all database connections when exiting the application
            DatabaseConnectionManager.Instance.CloseAllConnections();
        }

        /// <summary>
        /// Logs the exception object that reached the AppDomain without being caught.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ExceptionManager.Log((Exception)e.ExceptionObject);
        }
    }
}
