using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Internetware.Licensing;
using Quaberia.Authentication.Core;
using Quaberia.Core.AssemblyResolvers.Objects;
using Quaberia.Core.AssemblyResolvers.Sage50UK;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using DatabaseTypeEnum = Quaberia.Core.Database.DatabaseTypeEnum;

namespace Quaberia.Core
{
    /// <summary>
    /// Process-wide state of Quaberia: the folder and file layout, the active workflow, global
    /// variables, the user manager, licence data, and the loading and running of workflow files.
    /// </summary>
    /// <remarks>
    /// The application data folder (Settings.db, the task library and connection type catalogues
    /// written by the initialiser, users.dta) is fixed. The working directory holding workflows,
    /// data, logs and the databases defaults to it and can be moved with the DataPath setting.
    /// </remarks>
    public static class RunTime
    {
        #region Private Variables

        /// <summary>
        /// Root element of the global variables file, as in workflow packages.
        /// </summary>
        private const string VariablesXmlRoot = "Variables";

        /// <summary>
        /// The fixed application data folder, e.g. C:\ProgramData\Quaberia Software\Quaberia\2.0.
        /// </summary>
        private static readonly string ApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Quaberia Software", "Quaberia", "2.0");

        private static Encoding _defaultEncoding;
        private static string _defaultEncodingName;

        #endregion Private Variables

        #region State

        /// <summary>
        /// False when the program was started with "/r" to run a workflow without a window.
        /// </summary>
        public static bool UIMode { get; set; } = true;

        /// <summary>
        /// True while RunWorkflow is running a workflow.
        /// </summary>
        public static bool IsRunning { get; private set; }

        /// <summary>
        /// The workflow being run or edited. RunWorkflow leaves it pointing at the workflow it ran.
        /// </summary>
        public static Workflow ActiveWorkflow { get; set; }

        /// <summary>
        /// True when there is an active workflow with a log to write to.
        /// </summary>
        public static bool CanLog => ActiveWorkflow?.Log != null;

        public static ITruth Truth { get; private set; }

        /// <summary>
        /// The global variables, read from the variables file by LoadVariables.
        /// </summary>
        public static List<Variable> Variables { get; private set; } = new List<Variable>();

        /// <summary>
        /// Null until LoadUserManager runs; without it every access check passes.
        /// </summary>
        public static UserManager UserManager { get; private set; }

        /// <summary>
        /// Names of the assemblies the assembly resolvers have handled.
        /// </summary>
        public static ResolvedAssemblyCache ResolvedAssemblyCache { get; private set; } = new ResolvedAssemblyCache();

        public static bool ShowXsltEditorWarningMessage { get; set; } = true;

        public static bool ShowAutoMapperEditorWarningMessage { get; set; } = true;

        /// <summary>
        /// Read from the licence by RefreshLicenseData; false while unlicensed.
        /// </summary>
        public static bool LicensedForNonUiMode { get; private set; }

        /// <summary>
        /// Read from the licence by RefreshLicenseData; 0 while unlicensed.
        /// </summary>
        public static int MaximumTasks { get; private set; }

        /// <summary>
        /// The encoding named by the DefaultEncoding setting (an Encoding.EncodingName), UTF-8 when
        /// no encoding has that name.
        /// </summary>
        public static Encoding DefaultEncoding
        {
            get
            {
                var name = Settings.Instance.DefaultEncoding;
                if (_defaultEncoding == null || _defaultEncodingName != name)
                {
                    _defaultEncoding = Encoding.GetEncodings().Select(e => e.GetEncoding()).FirstOrDefault(e => e.EncodingName == name) ?? Encoding.UTF8;
                    _defaultEncodingName = name;
                }
                return _defaultEncoding;
            }
        }

        #endregion State

        #region Directories and Files

        /// <summary>
        /// The folder holding the program's assemblies and the initialiser.
        /// </summary>
        public static string ApplicationDirectory => Path.GetDirectoryName(typeof(RunTime).Assembly.Location);

        /// <summary>
        /// The root of the workflows and their data; set from the DataPath setting by SetWorkingDirectory.
        /// </summary>
        public static string WorkingDirectory { get; private set; } = ApplicationDataDirectory;

        public static string WorkflowDirectory => Path.Combine(WorkingDirectory, Consts.Directory.MyWorkflows);

        public static string DashboardDirectory => Path.Combine(WorkingDirectory, Consts.Directory.MyDashboards);

        public static string DataDirectory => Path.Combine(WorkingDirectory, Consts.Directory.Data);

        public static string LogDirectory => Path.Combine(DataDirectory, Consts.Directory.Logs);

        public static string TemplateDirectory => Path.Combine(WorkingDirectory, Consts.Directory.Templates);

        public static string XsltDirectory => Path.Combine(WorkingDirectory, Consts.Directory.Xslt);

        public static string ExtensionDirectory => Path.Combine(WorkingDirectory, Consts.Directory.Extensions);

        public static string AutoMapperDirectory => Path.Combine(WorkingDirectory, Consts.Directory.AutoMappers);

        public static string WebView2CacheDirectory => Path.Combine(WorkingDirectory, Consts.Directory.BrowserCache);

        /// <summary>
        /// The git repository mirrors the working directory layout.
        /// </summary>
        public static string RepositoryDirectory => Path.Combine(WorkingDirectory, Consts.Directory.Repository);

        public static string RepositoryMyWorkflowsDirectory => Path.Combine(RepositoryDirectory, Consts.Directory.MyWorkflows);

        public static string RepositoryDataDirectory => Path.Combine(RepositoryDirectory, Consts.Directory.Data);

        public static string QuaberiaSdfFile => Path.Combine(DataDirectory, Consts.Filename.QuaberiaSdf);

        public static string QuaberiaDbFile => Path.Combine(DataDirectory, Consts.Filename.QuaberiaDb);

        public static string LogSdfFile => Path.Combine(DataDirectory, Consts.Filename.LogSdf);

        public static string LogDbFile => Path.Combine(DataDirectory, Consts.Filename.LogDb);

        public static string ResolvedAssemblyCacheFile => Path.Combine(DataDirectory, Consts.Filename.ResolvedAssemblyCache);

        private static string VariablesFile => Path.Combine(DataDirectory, Consts.Filename.Variables);

        /// <summary>
        /// Read before the working directory is known, so it stays in the application data folder.
        /// </summary>
        public static string SettingsDbFile => Path.Combine(CreateDirectory(Path.Combine(ApplicationDataDirectory, Consts.Directory.Data)), Consts.Filename.SettingsDb);

        /// <summary>
        /// Written by the initialiser into the application data folder.
        /// </summary>
        public static string TaskLibraryFile => Path.Combine(ApplicationDataDirectory, Consts.Directory.Data, Consts.TaskLibraryFileName);

        /// <summary>
        /// Written by the initialiser into the application data folder.
        /// </summary>
        public static string ConnectionTypesFile => Path.Combine(ApplicationDataDirectory, Consts.Directory.Data, Consts.ConnectionTypesFileName);

        /// <summary>
        /// The working directory the DataPath setting names, or the application data folder when it
        /// is empty.
        /// </summary>
        public static string GetWorkingDirectory()
        {
            var dataPath = Settings.Instance.DataPath;
            return string.IsNullOrWhiteSpace(dataPath) ? ApplicationDataDirectory : dataPath;
        }

        /// <summary>
        /// Gets the data folder of a workflow or dashboard file: its path below My Workflows or My
        /// Dashboards, without the extension, under the data directory. "My Workflows\Sales\Orders.wkf"
        /// gives "Data\Sales\Orders". A file elsewhere gets "Data\{file name}".
        /// </summary>
        /// <param name="path">The workflow or dashboard file.</param>
        /// <param name="create">Creates the folder when true.</param>
        public static string GetWorkingDirectory(string path, bool create)
        {
            var fullPath = Path.GetFullPath(path);
            var relativePath = Path.GetFileName(fullPath);

            foreach (var directory in new[] { WorkflowDirectory, DashboardDirectory })
            {
                var root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    relativePath = fullPath.Substring(root.Length);
                    break;
                }
            }

            var workingDirectory = Path.Combine(DataDirectory, Path.ChangeExtension(relativePath, null));
            if (create)
            {
                Directory.CreateDirectory(workingDirectory);
            }

            return workingDirectory;
        }

        public static void SetWorkingDirectory()
        {
            WorkingDirectory = GetWorkingDirectory();
        }

        /// <summary>
        /// Creates the folders of the working directory. The repository folder is left to the first
        /// commit, which initialises it.
        /// </summary>
        public static void CreateDirectories()
        {
            foreach (var directory in new[] { WorkingDirectory, WorkflowDirectory, DashboardDirectory, DataDirectory, LogDirectory, TemplateDirectory, XsltDirectory, ExtensionDirectory, AutoMapperDirectory })
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Creates the global variables file when it does not exist.
        /// </summary>
        public static void CreateFiles()
        {
            if (!File.Exists(VariablesFile))
            {
                SerializeHelper.Serialize(VariablesFile, new List<Variable>(), VariablesXmlRoot);
            }
        }

        public static bool IsRunnableFile(string path)
        {
            var extension = Path.GetExtension(path);
            return File.Exists(path) && (extension == Consts.WorkflowExtension || extension == Consts.DashboardExtension);
        }

        /// <summary>
        /// Workflows and dashboards, plus workflow packages, which are opened to be imported.
        /// </summary>
        public static bool IsLoadableFile(string path)
        {
            return IsRunnableFile(path) || (File.Exists(path) && Path.GetExtension(path) == Consts.WorkflowPackageExtension);
        }

        private static string CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
            return directory;
        }

        #endregion Directories and Files

        #region Databases

        /// <summary>
        /// SQL Server Compact is kept only where its engine is installed and its database file
        /// exists; otherwise the SQLite databases are used.
        /// </summary>
        public static void UpdateDatabaseSettings()
        {
            var settings = Settings.Instance;
            if (settings.QuaberiaDatabaseType == DatabaseTypeEnum.SqlCe && !(File.Exists(QuaberiaSdfFile) && DatabaseConnectionHelper.IsSqlCe4Installed()))
            {
                settings.QuaberiaDatabaseType = DatabaseTypeEnum.SQLite;
            }
            if (settings.LogDatabaseType == DatabaseTypeEnum.SqlCe && !(File.Exists(LogSdfFile) && DatabaseConnectionHelper.IsSqlCe4Installed()))
            {
                settings.LogDatabaseType = DatabaseTypeEnum.SQLite;
            }
        }

        /// <summary>
        /// Creates the log database file when it does not exist. A SQL Server database is created
        /// from the options form instead.
        /// </summary>
        /// <param name="logTablesCreated">True when a new database file was made.</param>
        public static void CreateLogDatabase(out bool logTablesCreated)
        {
            logTablesCreated = false;
            var type = DatabaseConnectionHelper.GetLogDatabaseType();

            if (type == DatabaseTypeEnum.SQLite && !File.Exists(LogDbFile))
            {
                DatabaseConnectionHelper.CreateSQLiteDatabase(LogDbFile);
                logTablesCreated = true;
            }
            else if (type == DatabaseTypeEnum.SqlCe && !File.Exists(LogSdfFile))
            {
                DatabaseConnectionHelper.CreateSqlCeDatabase(LogSdfFile);
                logTablesCreated = true;
            }
        }

        public static void UpgradeSqlCeDatabases()
        {
            QuaberiaDatabase.SqlCeUpgradeIfNeeded();
            LogDatabase.SqlCeUpgradeIfNeeded();
        }

        /// <summary>
        /// Warns in UI mode when a SQL Server Compact database in use has grown past 90% of its
        /// maximum size.
        /// </summary>
        public static void CheckSdfSize()
        {
            var files = new List<string>();
            if (DatabaseConnectionHelper.GetQuaberiaDatabaseType() == DatabaseTypeEnum.SqlCe) files.Add(QuaberiaSdfFile);
            if (DatabaseConnectionHelper.GetLogDatabaseType() == DatabaseTypeEnum.SqlCe) files.Add(LogSdfFile);

            foreach (var file in files.Where(File.Exists))
            {
                var sizeInMegabytes = new FileInfo(file).Length / (1024 * 1024);
                if (UIMode && sizeInMegabytes > Consts.MaxSdfSize * 0.9)
                {
                    MessageBox.Show(string.Format("The database '{0}' is {1} MB, close to its limit of {2} MB. Please move to a SQLite or SQL Server database from the options form (Tools → Options).", Path.GetFileName(file), sizeInMegabytes, Consts.MaxSdfSize), Consts.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public static void SetTruthInstance(ITruth truth)
        {
            Truth = truth;
        }

        #endregion Databases

        #region Variables, Users and Licence

        public static void LoadVariables()
        {
            Variables = (File.Exists(VariablesFile) ? SerializeHelper.Deserialize<List<Variable>>(VariablesFile, VariablesXmlRoot) : null) ?? new List<Variable>();
        }

        /// <summary>
        /// Loads the users from the application data folder.
        /// </summary>
        public static void LoadUserManager()
        {
            UserManager = new UserManager(CreateDirectory(ApplicationDataDirectory));
        }

        /// <summary>
        /// Checks the active user's access to an area. Passes when no user manager is loaded.
        /// </summary>
        /// <param name="area">The access right, e.g. "Connections".</param>
        /// <param name="requiredAccessLevel">The lowest access level allowed.</param>
        /// <param name="action">What the user is trying to do, for the message.</param>
        /// <returns>Whether access is allowed, the user's access level, and the refusal message.</returns>
        public static (bool HasAccess, AccessLevel AccessLevel, string Reason) CheckUserAccess(string area, AccessLevel requiredAccessLevel, string action)
        {
            if (UserManager == null)
            {
                return (true, AccessLevel.Manage, string.Empty);
            }

            var accessLevel = UserManager.AreaAccess(area);
            if (accessLevel >= requiredAccessLevel)
            {
                return (true, accessLevel, string.Empty);
            }

            return (false, accessLevel, string.Format(Consts.Error.NoAccess, area, requiredAccessLevel, action));
        }

        /// <summary>
        /// Throws a <see cref="UserAccessException"/> when the active user lacks the access level.
        /// </summary>
        public static void AssertUserAccess(string area, AccessLevel requiredAccessLevel, string action)
        {
            var (hasAccess, accessLevel, message) = CheckUserAccess(area, requiredAccessLevel, action);
            if (!hasAccess)
            {
                throw new UserAccessException(message, area, requiredAccessLevel, accessLevel);
            }
        }

        /// <summary>
        /// Reads the licence metadata of Quaberia.exe.
        /// </summary>
        public static void RefreshLicenseData()
        {
            LicensedForNonUiMode = Manager.GetMetadata(Consts.Licensing.QuaberiaExe, Consts.Licensing.Runtime) == Consts.Licensing.True;

            int maximumTasks;
            MaximumTasks = int.TryParse(Manager.GetMetadata(Consts.Licensing.QuaberiaExe, Consts.Licensing.MaximumTasks), out maximumTasks) ? maximumTasks : 0;
        }

        #endregion Variables, Users and Licence

        #region Versions and Protocols

        /// <summary>
        /// The major, minor and build numbers of Quaberia.Core.
        /// </summary>
        public static Version GetVersion()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return new Version(version.Major, version.Minor, version.Build);
        }

        public static string GetFriendlyVersion()
        {
            return GetVersion().ToString();
        }

        /// <summary>
        /// The protocols chosen in the settings; none chosen leaves the system default.
        /// </summary>
        public static SecurityProtocolType GetSecurityProtocolType()
        {
            var settings = Settings.Instance;
            SecurityProtocolType protocols = 0;
            if (settings.UseSsl3) protocols |= SecurityProtocolType.Ssl3;
            if (settings.UseTls1) protocols |= SecurityProtocolType.Tls;
            if (settings.UseTls1_1) protocols |= SecurityProtocolType.Tls11;
            if (settings.UseTls1_2) protocols |= SecurityProtocolType.Tls12;
            if (settings.UseTls1_3) protocols |= SecurityProtocolType.Tls13;
            return protocols;
        }

        public static SslProtocols GetSslProtocols()
        {
            var settings = Settings.Instance;
            SslProtocols protocols = SslProtocols.None;
            if (settings.UseSsl3) protocols |= SslProtocols.Ssl3;
            if (settings.UseTls1) protocols |= SslProtocols.Tls;
            if (settings.UseTls1_1) protocols |= SslProtocols.Tls11;
            if (settings.UseTls1_2) protocols |= SslProtocols.Tls12;
            if (settings.UseTls1_3) protocols |= SslProtocols.Tls13;
            return protocols;
        }

        public static void SetSecurityProtocols()
        {
            ServicePointManager.SecurityProtocol = GetSecurityProtocolType();
        }

        #endregion Versions and Protocols

        #region Assemblies and Notifications

        /// <summary>
        /// Hooks the assembly resolvers into the application domain, then loads the assemblies that
        /// earlier runs had to resolve, so they are in memory before a connection editor needs them.
        /// </summary>
        public static void ResolveAssemblies()
        {
            var resolvers = new List<IAssemblyResolver> { new Sage50UKReportingAssemblyResolver() };

            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                foreach (var resolver in resolvers)
                {
                    try
                    {
                        if (resolver.CanResolve(args))
                        {
                            return resolver.Resolve(args);
                        }
                    }
                    catch
                    {
                        // A resolver that fails leaves the assembly to the next one.
                    }
                }
                return null;
            };

            var previouslyResolved = new ResolvedAssemblyCache();
            try
            {
                if (File.Exists(ResolvedAssemblyCacheFile))
                {
                    using (var reader = XmlReader.Create(ResolvedAssemblyCacheFile))
                    {
                        previouslyResolved = (ResolvedAssemblyCache)new XmlSerializer(typeof(ResolvedAssemblyCache)).Deserialize(reader);
                    }
                }
            }
            catch
            {
                // An unreadable cache only means nothing is loaded ahead of time.
            }

            foreach (var resolvedAssembly in previouslyResolved)
            {
                try
                {
                    Assembly.Load(resolvedAssembly.Name);
                }
                catch
                {
                    // Missing assemblies are looked for again when first needed.
                }
            }
        }

        /// <summary>
        /// E-mails the recipients of connections that are about to expire. Errors are logged.
        /// </summary>
        public static void SendConnectionExpiryNotifications()
        {
            try
            {
                using (var log = new LogService())
                using (var connectionService = new ConnectionService())
                {
                    EmailReportHelper.SendConnectionExpiryNotifications(connectionService, log);
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.Log(ex, "Failed to send the connection expiry notifications.");
            }
        }

        #endregion Assemblies and Notifications

        #region Workflows

        /// <summary>
        /// Reads a workflow or dashboard file. The workflow gets its file path, its data folder,
        /// the log, and itself as the parent of its tasks.
        /// </summary>
        /// <param name="path">The workflow file.</param>
        /// <param name="log">Receives load errors, and becomes the workflow's log.</param>
        /// <returns>The workflow, or the error and any XML parse exception.</returns>
        public static WorkflowLoadResult LoadWorkflow(string path, ILog log)
        {
            var result = new WorkflowLoadResult();

            try
            {
                Workflow workflow;
                using (var reader = new StreamReader(path, DefaultEncoding))
                using (var xmlReader = XmlReader.Create(reader))
                {
                    workflow = (Workflow)new XmlSerializer(typeof(Workflow)).Deserialize(xmlReader);
                }

                workflow.FilePath = Path.GetFullPath(path);
                workflow.WorkingDirectory = GetWorkingDirectory(path, true);
                workflow.Log = log;
                workflow.Tasks.SetParent(workflow);

                result.Workflow = workflow;
            }
            catch (Exception ex)
            {
                // XmlSerializer wraps parse errors in an InvalidOperationException (under Mono, in two).
                result.XmlException = (ex as XmlException) ?? (ex.InnerException as XmlException) ?? (ex.InnerException?.InnerException as XmlException);
                result.Error = string.Format("Unable to load the workflow '{0}': {1}", path, ex.InnerException != null ? ex.Message + " " + ex.InnerException.Message : ex.Message);
                log.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// Loads a workflow file and runs its tasks, then saves the run state (last run, results,
        /// resume points) back to the file, e-mails the report the workflow asks for and trims its
        /// history. The workflow stays the active workflow afterwards.
        /// </summary>
        /// <param name="path">The workflow file.</param>
        /// <param name="progress">The progress controller.</param>
        /// <param name="log">The log.</param>
        /// <param name="reportingService">Records the run in the workflow history; may be null.</param>
        /// <param name="passInObject">The input of the first task.</param>
        public static void RunWorkflow(string path, IProgress progress, ILog log, ReportingService reportingService = null, QuaberiaObject passInObject = null)
        {
            var loadResult = LoadWorkflow(path, log);
            if (!loadResult.Success)
            {
                throw new Exception(loadResult.Error);
            }

            var workflow = loadResult.Workflow;
            workflow.Progress = progress;
            workflow.Reporting = reportingService;
            ActiveWorkflow = workflow;

            Mutex mutex = null;
            if (workflow.UseMutex)
            {
                mutex = new Mutex(false, "Global\\Quaberia_" + workflow.Id);
                bool acquired;
                try
                {
                    acquired = mutex.WaitOne(0);
                }
                catch (AbandonedMutexException)
                {
                    acquired = true;
                }

                if (!acquired)
                {
                    mutex.Dispose();
                    log.Error(string.Format("The workflow '{0}' is already running.", Path.GetFileNameWithoutExtension(path)));
                    return;
                }
            }

            var wasRunning = IsRunning;
            var result = ResultCode.Fail;
            var jobNumber = -1;
            IsRunning = true;

            try
            {
                using (var connectionService = new ConnectionService())
                {
                    workflow.ConnectionService = connectionService;

                    if (reportingService != null)
                    {
                        reportingService.BeginReport(workflow.Id, DateTime.Now);
                        jobNumber = reportingService.CurrentJobNumber;
                    }

                    log.Info("Workflow started: " + path);
                    result = workflow.Tasks.Run(workflow, progress, log, passInObject ?? new QuaberiaObject());
                    log.Info("Workflow finished: " + result);
                }
            }
            finally
            {
                workflow.LastRan = DateTime.Now;
                reportingService?.EndReport(DateTime.Now, result);
                IsRunning = wasRunning;

                // Connections the tasks opened stay open for the whole run and are closed at the end
                // of the outermost one (a POP3 mailbox removes the messages marked for deletion then).
                if (!wasRunning)
                {
                    PersistentConnectionService.Instance.CloseOpenConnections(log);
                }

                SaveWorkflowRunState(workflow, log);

                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                    mutex.Dispose();
                }
            }

            if (reportingService != null && jobNumber >= 0 &&
                (workflow.EmailReport == Workflow.SendReport.Always ||
                 (workflow.EmailReport == Workflow.SendReport.OnFailure && !result.Success()) ||
                 (workflow.EmailReport == Workflow.SendReport.OnErrorFlag && workflow.ErrorFlag)))
            {
                EmailReportHelper.SendWorkflowReport(workflow, reportingService, jobNumber, log);
            }

            try
            {
                using (var houseKeepingService = new HouseKeepingService())
                {
                    houseKeepingService.PerformHouseKeeping(workflow, false);
                }
            }
            catch (Exception ex)
            {
                log.Warning("Failed to remove old entries from the workflow history", ex);
            }
        }

        /// <summary>
        /// Writes the workflow back to its file after a run, keeping the previous file as the
        /// backup that damaged workflows are restored from.
        /// </summary>
        private static void SaveWorkflowRunState(Workflow workflow, ILog log)
        {
            try
            {
                File.Copy(workflow.FilePath, RestoreWorkflowHelper.GetBackupFileFromWorkflowFile(workflow.FilePath), true);
                SerializeHelper.Serialize(workflow.FilePath, workflow);
            }
            catch (Exception ex)
            {
                log.Warning("Failed to save the state of the workflow after the run", ex);
            }
        }

        /// <summary>
        /// Copies a workflow to a new file with a new id and new task ids, and copies its data folder.
        /// </summary>
        /// <returns>True when the copy was written.</returns>
        public static bool CloneWorkflow(string path, string clonePath, ILog log)
        {
            var loadResult = LoadWorkflow(path, log);
            if (!loadResult.Success)
            {
                return false;
            }

            var workflow = loadResult.Workflow;
            var oldWorkingDirectory = workflow.WorkingDirectory;

            workflow.Id = Guid.NewGuid().ToString();
            workflow.Tasks = workflow.Tasks.Clone();
            workflow.Name = Path.GetFileNameWithoutExtension(clonePath);
            workflow.FilePath = Path.GetFullPath(clonePath);
            workflow.WorkingDirectory = GetWorkingDirectory(clonePath, true);

            foreach (var file in Directory.GetFiles(oldWorkingDirectory, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(workflow.WorkingDirectory, file.Substring(oldWorkingDirectory.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }

            SerializeHelper.Serialize(workflow.FilePath, workflow);
            return File.Exists(workflow.FilePath);
        }

        /// <summary>
        /// Deletes a workflow file with its backup and its data folder.
        /// </summary>
        public static void DeleteWorkflow(string path)
        {
            var workingDirectory = GetWorkingDirectory(path, false);
            var backupFile = RestoreWorkflowHelper.GetBackupFileFromWorkflowFile(path);

            File.Delete(path);
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }
            if (Directory.Exists(workingDirectory))
            {
                Directory.Delete(workingDirectory, true);
            }
        }

        /// <summary>
        /// Maps the id of every workflow and dashboard in the working directory to its file.
        /// </summary>
        public static Dictionary<string, string> GetWorkflowIdMapping()
        {
            var mapping = new Dictionary<string, string>();
            var files = new List<string>();

            if (Directory.Exists(WorkflowDirectory)) files.AddRange(Directory.GetFiles(WorkflowDirectory, "*" + Consts.WorkflowExtension, SearchOption.AllDirectories));
            if (Directory.Exists(DashboardDirectory)) files.AddRange(Directory.GetFiles(DashboardDirectory, "*" + Consts.DashboardExtension, SearchOption.AllDirectories));

            foreach (var file in files)
            {
                try
                {
                    var document = new XmlDocument();
                    document.Load(file);
                    var id = document.DocumentElement?["Id"]?.InnerText;
                    if (!string.IsNullOrEmpty(id) && !mapping.ContainsKey(id))
                    {
                        mapping.Add(id, file);
                    }
                }
                catch (XmlException)
                {
                    // A damaged file has no readable id.
                }
            }

            return mapping;
        }

        #endregion Workflows
    }
}
