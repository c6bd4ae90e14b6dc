using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.UI.Interface;
using Quaberia.UI.Panels;

namespace Quaberia.UI
{
    /// <summary>
    /// The designer's main window: the library of workflows and dashboards, the task library of
    /// the open file's editor and the extensions on the left; the open workflow or dashboard in
    /// its editor (the start page while none is open); its output, log, history and truth data
    /// below; the tools in the menus.
    /// </summary>
    public class Designer : Form
    {
        private const string DashboardTaskType = "Dashboards";

        private readonly LogService _log;
        private readonly ReportingService _reporting;
        private readonly LibraryPanel _libraryPanel = new LibraryPanel { Dock = DockStyle.Fill };
        private readonly DataPanel _dataPanel = new DataPanel { Dock = DockStyle.Fill };
        private readonly JobPanel _historyPanel = new JobPanel(null) { Dock = DockStyle.Fill, WorkflowTypeName = "Workflow" };
        private readonly FlowLayoutPanel _extensionsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private readonly TabControl _sideTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage _tasksTab = new TabPage("Tasks");
        private readonly TabPage _extensionsTab = new TabPage("Extensions");
        private readonly Panel _editorHost = new Panel { Dock = DockStyle.Fill };
        private readonly TextBox _outputView = NewOutputBox();
        private readonly TextBox _logView = NewOutputBox();
        private readonly ToolStripMenuItem _runMenuItem;
        private IWorkflowEditor _editor;

        public Designer(LogService log, ReportingService reportingService)
            : this(string.Empty, log, reportingService)
        {
        }

        /// <param name="openFile">A workflow or dashboard to open at once, or a workflow package to import; empty shows the start page.</param>
        public Designer(string openFile, LogService logService, ReportingService reportingService)
        {
            _log = logService;
            _reporting = reportingService;
            _historyPanel.Log = logService;
            _historyPanel.Reporting = reportingService;

            Text = Consts.ApplicationName;
            ClientSize = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;

            var menu = new MenuStrip { Name = "menu" };
            menu.Items.Add(Menu("&File",
                Item("newWorkflow", "&New Workflow", (s, e) => ShowEditor(new Workflow { Name = "New Workflow" }, false)),
                Item("newDashboard", "New &Dashboard", (s, e) => ShowEditor(new Workflow { Name = "New Dashboard" }, true)),
                Item("open", "&Open...", (s, e) => BrowseAndOpen()),
                Item("save", "&Save", (s, e) => SaveWorkflow()),
                new ToolStripSeparator(),
                Item("exit", "E&xit", (s, e) => Close())));
            menu.Items.Add(Menu("&Workflow",
                _runMenuItem = Item("run", "&Run", (s, e) => RunWorkflow()),
                Item("schedule", "&Schedule...", (s, e) => ScheduleWorkflow()),
                Item("refreshLibrary", "Refresh &Library", (s, e) => _libraryPanel.LoadLibrary())));
            menu.Items.Add(Menu("&Tools",
                Item("options", "&Options...", (s, e) => ShowTool(new OptionsForm())),
                new ToolStripSeparator(),
                Item("backup", "&Backup...", (s, e) => ShowTool(new BackupRestoreForm(true))),
                Item("restore", "&Restore...", (s, e) => ShowTool(new BackupRestoreForm(false))),
                Item("restoreWorkflows", "Restore &Workflows...", (s, e) => ShowTool(new RestoreWorkflowsForm())),
                Item("commit", "&Commit Workflows...", (s, e) => ShowTool(new CommitForm(!Directory.Exists(RunTime.RepositoryDirectory)))),
                Item("exportLogs", "&Export Logs...", (s, e) => ShowTool(new ExportLogsOptionsForm(_log, GetJobIds())))));
            MainMenuStrip = menu;

            _libraryPanel.Log = logService;
            _libraryPanel.FileDoubleClick += (s, e) => { if (Settings.Instance.DoubleClickToRunWorkflow) RunFile(e.Path); else OpenFile(e.Path); };
            _libraryPanel.EditFile += (s, e) => OpenFile(e.Path);
            _libraryPanel.RunFile += (s, e) => RunFile(e.Path);

            var libraryTab = new TabPage("Library");
            libraryTab.Controls.Add(_libraryPanel);
            _extensionsTab.Controls.Add(_extensionsPanel);
            _sideTabs.TabPages.AddRange(new[] { libraryTab, _tasksTab, _extensionsTab });
            _sideTabs.SelectedIndexChanged += (s, e) => { if (_sideTabs.SelectedTab == _extensionsTab && _extensionsPanel.Controls.Count == 0) LoadExtensions(); };

            var bottomTabs = new TabControl { Dock = DockStyle.Fill };
            bottomTabs.TabPages.Add(Page("Output", _outputView));
            bottomTabs.TabPages.Add(Page("Log", _logView));
            bottomTabs.TabPages.Add(Page("History", _historyPanel));
            bottomTabs.TabPages.Add(Page("Data", _dataPanel));

            var editorSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
            editorSplit.Panel1.Controls.Add(_editorHost);
            editorSplit.Panel2.Controls.Add(bottomTabs);
            var mainSplit = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            mainSplit.Panel1.Controls.Add(_sideTabs);
            mainSplit.Panel2.Controls.Add(editorSplit);
            Controls.Add(mainSplit);
            Controls.Add(menu);
            mainSplit.SplitterDistance = 280;
            editorSplit.SplitterDistance = editorSplit.Height - 220;

            _log.MessageLogged += (s, e) =>
            {
                if (!Settings.Instance.DisableUILogging)
                {
                    _logView.AppendText(string.Format("{0:HH:mm:ss} {1} {2}{3}", e.Time, e.LogType, e.Message, Environment.NewLine));
                }
            };

            _libraryPanel.LoadLibrary();
            _editorHost.Controls.Add(new StartPageStatisticsPanel { Dock = DockStyle.Fill });
            if (RunTime.IsRunnableFile(openFile))
            {
                OpenFile(openFile);
            }
            else if (RunTime.IsLoadableFile(openFile))
            {
                // A workflow package opens the Import form, filled in, into My Workflows.
                Shown += (s, e) =>
                {
                    using (var form = new WorkflowPackageForm(true, _log) { DestinationFolder = RunTime.WorkflowDirectory, PackageFile = openFile })
                    {
                        if (form.ShowDialog(this) == DialogResult.OK) _libraryPanel.LoadLibrary();
                    }
                };
            }
        }

        /// <summary>
        /// The editor of the open workflow or dashboard; null while the start page shows.
        /// </summary>
        public IWorkflowEditor Editor => _editor;

        #region Files

        /// <summary>
        /// Loads a workflow (.wkf) or dashboard (.zdb) file into its editor.
        /// </summary>
        public void OpenFile(string path)
        {
            var result = RunTime.LoadWorkflow(path, _log);
            if (!result.Success)
            {
                MessageBox.Show(this, result.Error, Consts.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShowEditor(result.Workflow, Path.GetExtension(path) == Consts.DashboardExtension);
        }

        private void BrowseAndOpen()
        {
            using (var dialog = new OpenFileDialog { InitialDirectory = RunTime.WorkflowDirectory, Filter = "Workflows and dashboards|*" + Consts.WorkflowExtension + ";*" + Consts.DashboardExtension })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the open workflow to its file; a new one is first given a file under My
        /// Workflows (or My Dashboards). Commits it when the repository is enabled.
        /// </summary>
        public bool SaveWorkflow()
        {
            if (_editor == null)
            {
                return false;
            }

            var workflow = _editor.Workflow;
            if (workflow.IsTemporary)
            {
                var dashboard = _editor is DashboardEditor;
                using (var dialog = new SaveFileDialog { InitialDirectory = dashboard ? RunTime.DashboardDirectory : RunTime.WorkflowDirectory, FileName = workflow.Name, DefaultExt = dashboard ? Consts.DashboardExtension : Consts.WorkflowExtension, Filter = "*" + (dashboard ? Consts.DashboardExtension : Consts.WorkflowExtension) + "|*" + (dashboard ? Consts.DashboardExtension : Consts.WorkflowExtension) })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    workflow.FilePath = dialog.FileName;
                    workflow.Name = Path.GetFileNameWithoutExtension(dialog.FileName);
                    workflow.WorkingDirectory = RunTime.GetWorkingDirectory(dialog.FileName, true);
                }
            }

            SerializeHelper.Serialize(workflow.FilePath, workflow);
            _editor.IsModified = false;
            _log.Info(string.Format("Saved the {0} '{1}'", _editor.TypeName, workflow.FilePath));
            _libraryPanel.LoadLibrary();

            if (Settings.Instance.RepositoryEnabled == 1 && Path.GetExtension(workflow.FilePath) == Consts.WorkflowExtension)
            {
                RepositoryHelper.WorkflowCommit(workflow.FilePath);
            }
            return true;
        }

        #endregion

        #region Running

        /// <summary>
        /// Saves the open workflow when it has changes, runs it, then shows what it output and
        /// the results of its tasks.
        /// </summary>
        public void RunWorkflow()
        {
            if (_editor != null && ((!_editor.IsModified && !_editor.Workflow.IsTemporary) || SaveWorkflow()))
            {
                RunFile(_editor.Workflow.FilePath);
            }
        }

        private void RunFile(string path)
        {
            if (_editor == null || !string.Equals(_editor.Workflow.FilePath, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase))
            {
                OpenFile(path);
            }

            _editor.SetWorkflowRunningState(true);
            _runMenuItem.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                RunTime.RunWorkflow(path, new NullProgress(), _log, _reporting);
            }
            catch (Exception ex)
            {
                _log.Error("The workflow could not be run", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                _runMenuItem.Enabled = true;
            }

            // The run saved the results into the file; the editor shows them.
            var ran = RunTime.ActiveWorkflow;
            _editor.Workflow = ran;
            _editor.SetWorkflowRunningState(false);
            _historyPanel.RefreshReportData(ran);
            _dataPanel.RefreshTruthData(ran.Id);

            _outputView.Clear();
            foreach (var task in ran.Tasks)
            {
                _outputView.AppendText(string.Format("{0}: {1} (in {2}, out {3}, errors {4}){5}", task.Name, task.LastResult, task.InCount, task.OutCount, task.ErrorCount, Environment.NewLine));
            }
        }

        /// <summary>
        /// Opens the schedule of the open workflow's file; one not yet saved has no file to run.
        /// </summary>
        private void ScheduleWorkflow()
        {
            if (_editor == null)
            {
                return;
            }

            if (!_editor.Workflow.IsTemporary)
            {
                ShowTool(new Core.UI.ScheduleForm(_editor.Workflow.FilePath));
            }
            else
            {
                MessageBox.Show(this, "The workflow must be saved before it can be scheduled", Consts.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion

        #region Editors and Tools

        private void ShowEditor(Workflow workflow, bool dashboard)
        {
            IWorkflowEditor editor = dashboard ? (IWorkflowEditor)new DashboardEditor(_log, _reporting) : new WorkflowEditor();
            var control = (Control)editor;
            control.Dock = DockStyle.Fill;

            // The library is made first: the dashboard editor fills it while it loads. Its Refresh
            // reads the catalogue again.
            var library = editor.GetTaskLibraryControl();
            EventHandler loadTasks = (s, e) =>
            {
                var catalogue = File.Exists(RunTime.TaskLibraryFile) ? SerializeHelper.Deserialize<List<TaskInfo>>(RunTime.TaskLibraryFile, "Tasks") ?? new List<TaskInfo>() : new List<TaskInfo>();
                library.TaskList = catalogue.Where(t => (t.TaskType == DashboardTaskType) == dashboard).ToList();
            };
            loadTasks(library, EventArgs.Empty);
            library.RefreshTasksClicked += loadTasks;
            library.Log = _log;
            library.ItemSelected += (s, e) => editor.AddItemFromTaskLibrary(e.SelectedNode, e.AdditionalData);
            ((Control)library).Dock = DockStyle.Fill;

            RunTime.ActiveWorkflow = workflow;
            editor.Workflow = workflow;

            foreach (Control old in _editorHost.Controls.Cast<Control>().Concat(_tasksTab.Controls.Cast<Control>()).ToList())
            {
                old.Dispose();
            }
            _editorHost.Controls.Add(control);
            _tasksTab.Controls.Add((Control)library);
            _tasksTab.Text = library.DisplayName;
            _editor = editor;

            _runMenuItem.Text = "&" + editor.RunOperationName;
            _runMenuItem.Image = editor.RunIcon;
            Text = string.Format("{0} - {1}", workflow.Name, Consts.ApplicationName);
            _historyPanel.RefreshReportData(workflow);
            _dataPanel.RefreshTruthData(workflow.Id);
        }

        private void ShowTool(Form form)
        {
            using (form)
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The runs of the open workflow, whose logs the export takes.
        /// </summary>
        private int[] GetJobIds()
        {
            return _editor == null ? new int[0] : _reporting.GetJobPageForWorkflow(_editor.Workflow.Id, 1, -1).Select(j => j.Id).ToArray();
        }

        private void LoadExtensions()
        {
            var (loaded, extensions, message) = ExtensionsHelper.DownloadExtensions();
            if (!loaded)
            {
                _extensionsPanel.Controls.Add(new Label { AutoSize = true, Text = "The extensions could not be loaded: " + message });
                return;
            }
            foreach (var extension in extensions)
            {
                _extensionsPanel.Controls.Add(new ExtensionPanel(extension.Name, extension.Description, extension.CreatedBy, extension.Url));
            }
        }

        #endregion

        #region Controls

        private static ToolStripMenuItem Menu(string text, params ToolStripItem[] items)
        {
            var menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            return menu;
        }

        private static ToolStripMenuItem Item(string name, string text, EventHandler click)
        {
            return new ToolStripMenuItem(text, null, click) { Name = name };
        }

        private static TabPage Page(string text, Control control)
        {
            var page = new TabPage(text);
            page.Controls.Add(control);
            return page;
        }

        private static TextBox NewOutputBox()
        {
            return new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9F) };
        }

        #endregion
    }
}
