/*
 * A Windows Forms control that shows two trees. Tasks are grouped by system type, system name and
 * an optional subcategory, and integration files (*.wkf) come from a directory. Assigning TaskList
 * or IntegrationDirectory rebuilds the matching root and stores a clone of it. Search text of two
 * or more characters rebuilds the whole tree from matches, and shorter text puts the stored clones
 * back. Double-click, Enter or Add Task raise ItemSelected, and dragging a node starts a
 * drag-drop. Integration nodes are read from disk first and handed on as a workflow copy with a
 * new Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Core.UI
{
    using Task = Quaberia.Core.Objects.TaskInfo;

    /// <summary>
    /// Implements ITaskLibrary. The tree holds three kinds of node, told apart by Tag: folders have
    /// no Tag, tasks carry a TaskInfo, and integration entries carry a string file name.
    /// </summary>
    public class TaskLibrary : UserControl, ITaskLibrary
    {
        /// <summary>
        /// Clone of the Task Library root, taken after the last full load. The search handler
        /// re-adds this same instance whenever the search text is under two characters.
        /// </summary>
        private TreeNode _taskLibraryRoot = null;
        /// <summary>
        /// Clone of the Integration Library root, used the same way. LoadIntegration also reads its
        /// Name to cut the root prefix off node paths.
        /// </summary>
        private TreeNode _integrationLibraryRoot = null;
        private List<Task> _taskList = null;
        private string _integrationDirectory = null;

        private bool _isSearchingEnabled;

        // Root folder names and image indexes
        private const string TaskLibraryRootName = "Task Library";
        private const string IntegrationLibraryRootName = "Integration Library";

        /// <summary>
        /// These indexes must follow the key order set on imageList1 in InitializeComponent:
        /// folder, folder_open, task, application.
        /// </summary>
        private const int FolderClosedImageIndex = 0;
        private const int FolderOpenImageIndex = 1;
        private const int TaskImageIndex = 2;
        private const int IntegrationImageIndex = 3;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton btnTaskLibraryClearSearch;
        private NativeTreeView tvTaskLibrary;
        private ToolStripSpringTextBox txtSearch;
        private ContextMenuStrip contextTaskLibrary;
        private ImageList imageList1;
        private ToolStripMenuItem addTaskToolStripMenuItem;
        private ContextMenuStrip contextIntegrationLibrary;
        private ToolStripMenuItem refreshIntegrationsToolStripMenuItem;

        #region interface members

        public string DisplayName
        {
            get
            {
                return "Tasks";
            }
        }

        public List<Task> TaskList
        {
            get
            {
                return _taskList;
            }
            // The setter reloads the tree at once. A null list leaves an empty Task Library root.
            set
            {
                _taskList = value;
                LoadTasks();
            }
        }

        public string IntegrationDirectory
        {
            get
            {
                return _integrationDirectory;
            }
            // The setter rereads the directory at once. A null or empty value leaves the
            // Integration Library root empty.
            set
            {
                _integrationDirectory = value;
                LoadIntegrations();
            }
        }

        public ILog Log { get; set; }

        public bool IsSearchingEnabled
        {
            get { return _isSearchingEnabled; }
            private set { _isSearchingEnabled = value; }
        }

        /// <summary>
        /// Only disables the controls; the current text and any filtered tree stay as they are.
        /// </summary>
        public void DisableSearch()
        {
            txtSearch.Enabled = false;
            btnTaskLibraryClearSearch.Enabled = false;
            IsSearchingEnabled = false;
        }

        public void EnableSearch()
        {
            IsSearchingEnabled = true;
            txtSearch.Enabled = true;
            btnTaskLibraryClearSearch.Enabled = true;
        }

        #endregion

        #region events

        public event EventHandler<TaskLibraryItemSelectedEventArgs> ItemSelected;

        public event EventHandler RefreshTasksClicked;

        #endregion

        #region constructors

        public TaskLibrary()
        {
            InitializeComponent();
            IsSearchingEnabled = true;
        }

        #endregion

        #region public members

        /// <summary>
        /// Reload libraray, taking the current search text into account.
        /// </summary>
        private void LoadTasks()
        {
            // The text is saved and cleared first. Clearing raises TextChanged, which puts the
            // unfiltered roots back, so GetFolderNode finds the existing root by key rather than
            // adding a second one.
            string currentSearchText = txtSearch.Text;
            ClearSearch();

            // Different approach - create a root node and a child node based on the 
            // systems in the list. Tasks for that system will then be displayed as children
            // of that system node.

            TreeNode taskLibraryRoot = GetFolderNode(tvTaskLibrary.Nodes, TaskLibraryRootName, contextTaskLibrary);

            try
            {
                // BeginUpdate with EndUpdate in finally stops repainting during the rebuild and
                // makes sure painting resumes even if adding a node throws.
                tvTaskLibrary.BeginUpdate();
                taskLibraryRoot.Nodes.Clear();

                if (_taskList != null)
                {
                    foreach (Task task in _taskList)
                    {
                        // Unnamed tasks are skipped and never get a node.
                        if (string.IsNullOrEmpty(task.Name))
                            continue;

                        AddTaskBySystem(taskLibraryRoot, task);
                    }
                }

                // Sort orders every level of the whole tree by text, so Integration Library sorts
                // above Task Library.
                tvTaskLibrary.Sort();
                taskLibraryRoot.Expand();
            }
            finally
            {
                tvTaskLibrary.EndUpdate();
            }

            // The clone is a separate copy of the populated subtree, kept so the search handler
            // can restore the full list later.
            _taskLibraryRoot = (TreeNode)taskLibraryRoot.Clone();
            // Putting the text back raises TextChanged only if it differs from the now-empty box,
            // and that reapplies the filter to the fresh data.
            txtSearch.Text = currentSearchText;
        }
        /// <summary>
        /// Reload integrations, taking the current search text into account
        /// </summary>
        private void LoadIntegrations()
        {
            string currentSearchText = txtSearch.Text;
            ClearSearch();

            TreeNode integrationLibraryRoot = GetFolderNode(tvTaskLibrary.Nodes, IntegrationLibraryRootName, contextIntegrationLibrary);


            try
            {
                tvTaskLibrary.BeginUpdate();
                integrationLibraryRoot.Nodes.Clear();

                // Files are added below the root by the PopulateFromFilesystem extension, using
                // the *.wkf pattern and the closed-folder and integration image indexes.
                if (!string.IsNullOrEmpty(_integrationDirectory))
                    integrationLibraryRoot.PopulateFromFilesystem(_integrationDirectory, "*.wkf", contextIntegrationLibrary, FolderClosedImageIndex, IntegrationImageIndex);

                tvTaskLibrary.Sort();
                integrationLibraryRoot.Expand();
            }
            finally
            {
                tvTaskLibrary.EndUpdate();
            }

            // Taken after population for the same reason as the task clone in LoadTasks.
            _integrationLibraryRoot = (TreeNode)integrationLibraryRoot.Clone();
            txtSearch.Text = currentSearchText;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Add the task to the treenode, using its system name and sub category to create a tree structure
        /// </summary>
        /// <param name="root"></param>
        /// <param name="task"></param>
        private void AddTaskBySystem(TreeNode root, Task task)
        {
            // Builds the path Type, then Name, then SubCategory if present, reusing any folder
            // that already exists. For example, a task with Type "A", Name "B" and no subcategory
            // goes under Task Library\A\B.
            TreeNode systemTypeNode = GetFolderNode(root.Nodes, task.System.Type, contextTaskLibrary);
            TreeNode systemNode = GetFolderNode(systemTypeNode.Nodes, task.System.Name, contextTaskLibrary);

            if (!string.IsNullOrEmpty(task.System.SubCategory))
            {
                TreeNode systemSubNode = GetFolderNode(systemNode.Nodes, task.System.SubCategory, contextTaskLibrary);
                AddTask(systemSubNode, task);
            }
            else
            {
                AddTask(systemNode, task);
            }
        }

        /// <summary>
        /// Looks a child up by key, which is the node Name, so repeated system names share one
        /// folder. A new folder uses the name as both key and text, with the closed-folder icon and
        /// the given context menu.
        /// </summary>
        private TreeNode GetFolderNode(TreeNodeCollection collection, string name, ContextMenuStrip contextMenu)
        {
            TreeNode node;

            if (collection.ContainsKey(name))
            {
                node = collection[name];
            }
            else
            {
                node = new TreeNode();

                node.Text = node.Name = name;
                node.ImageIndex = FolderClosedImageIndex;
                node.ContextMenuStrip = contextMenu;
                collection.Add(node);
            }

            return node;
        }

        /// <summary>
        /// Add a TreeNode for a specific task
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="task"></param>
        private void AddTask(TreeNode parent, Task task)
        {
            // The constructor argument sets only Text, so task nodes have no key. Two tasks with
            // the same name in one folder become two separate nodes.
            TreeNode taskNode = new TreeNode(task.Name)
            {
                Text = task.Name,
                Tag = task,
                ImageIndex = TaskImageIndex,
                SelectedImageIndex = TaskImageIndex,
                ContextMenuStrip = contextTaskLibrary
            };

            parent.Nodes.Add(taskNode);
        }

        #endregion

        #region search control management

        /// <summary>
        /// Runs on every change to the search text and rebuilds the whole tree. It has no
        /// try/finally, unlike the load methods.
        /// </summary>
        private void txtTaskLibrarySearch_TextChanged(object sender, EventArgs e)
        {
            tvTaskLibrary.BeginUpdate();
            // Clearing detaches the stored clones as well, so they can be added again below
            // without belonging to two collections.
            tvTaskLibrary.Nodes.Clear();

            // First, Clear Search button display if needed
            btnTaskLibraryClearSearch.Enabled = txtSearch.Text.Length >= 1;

            // Filtering starts at two characters. For example, "p" still shows the full libraries,
            // while "pa" shows only matches.
            if (txtSearch.Text.Length >= 2)
            {
                if (!string.IsNullOrEmpty(_integrationDirectory))
                {
                    TreeNode integrationLibraryRoot = GetFolderNode(tvTaskLibrary.Nodes, IntegrationLibraryRootName, contextIntegrationLibrary);
                    // Integrations match only on a file-name prefix. For example, the text "pay"
                    // gives the pattern "pay*.wkf".
                    string searchPattern = txtSearch.Text + "*" + ".wkf";
                    integrationLibraryRoot.PopulateFromFilesystem(_integrationDirectory, searchPattern, contextIntegrationLibrary, FolderClosedImageIndex, IntegrationImageIndex);
                    integrationLibraryRoot.Expand();
                }

                // The task root is recreated even when no task matches, so it always appears
                // during a search.
                TreeNode taskLibraryRoot = GetFolderNode(tvTaskLibrary.Nodes, TaskLibraryRootName, contextTaskLibrary);

                foreach (Task task in GetTaskSearchResults(txtSearch.Text))
                {
                    if (string.IsNullOrEmpty(task.Name))
                        continue;

                    AddTaskBySystem(taskLibraryRoot, task);
                }

                tvTaskLibrary.Sort();
                tvTaskLibrary.ExpandAll();
                taskLibraryRoot.EnsureVisible();
            }
            else
            {
                // The integration root is restored only while a directory is set.
                if (!string.IsNullOrEmpty(_integrationDirectory) && _integrationLibraryRoot != null)
                {
                    tvTaskLibrary.Nodes.Add(_integrationLibraryRoot);
                    _integrationLibraryRoot.Expand();
                }

                if (_taskLibraryRoot != null)
                {
                    tvTaskLibrary.Nodes.Add(_taskLibraryRoot);
                    _taskLibraryRoot.Expand();
                    _taskLibraryRoot.EnsureVisible();
                }
            }

            tvTaskLibrary.EndUpdate();
        }

        /// <summary>
        /// Every space-separated keyword must be the prefix of some word. The system name plus
        /// subcategory, with parentheses removed, is tried first; if that fails, the system words
        /// and the task name words together are tried. Example: system "Payroll", subcategory
        /// "(Core)", task "Export Users", search "pay exp". Against "payroll core", "exp" finds no
        /// word, but against "payroll core export users" both keywords match, so the task is added
        /// once. Matching ignores case.
        /// </summary>
        private List<Task> GetTaskSearchResults(string searchTerm)
        {
            List<Task> resultTaskList = new List<Task>();

            // If here, there one or more whitespace separated words remaining for filtering against the list
            // Compare all words in the search term against system names and task names in serial
            // e.g. 3 word search term needs a minimum of 3 keywords to match against system name or task name
            if (this._taskList != null)
            {
                // Consecutive or trailing spaces give empty keywords, which StartsWith matches
                // against any word, so they never exclude a task.
                string[] searchKeywords = searchTerm.ToLower().Split(' ');
                foreach (Task task in _taskList)
                {
                    string systemName = (!string.IsNullOrEmpty(task.System.SubCategory) ? task.System.Name + " " + task.System.SubCategory : task.System.Name).ToLower();
                    systemName = systemName.Replace("(", "");
                    systemName = systemName.Replace(")", "");

                    // System Name
                    string[] systemParts = systemName.ToLower().Split(' ');
                    if (searchKeywords.All(s => systemParts.Where(t => t.StartsWith(s)).Count() > 0))
                    {
                        resultTaskList.Add(task);
                    }

                    // Task Name
                    else
                    {
                        string systemAndTaskName = systemName + " " + (task.Name ?? string.Empty).ToLower();
                        string[] taskNameParts = systemAndTaskName.Split(' ');
                        if (searchKeywords.All(s => taskNameParts.Where(t => t.StartsWith(s)).Count() > 0))
                        {
                            resultTaskList.Add(task);
                        }
                    }
                }
            }

            return resultTaskList;
        }

        /// <summary>
        /// Clear the search control
        /// </summary>
        public void ClearSearch()
        {
            // Assigns only when there is text, so TextChanged and the tree rebuild fire only when
            // something is cleared.
            if (!string.IsNullOrEmpty(txtSearch.Text))
                txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// Put the focus in the search box and select any text there
        /// </summary>
        public void FocusSearch()
        {
            txtSearch.Focus();
            txtSearch.SelectAll();
        }

        #endregion

        #region TreeView and ToolBar events

        /// <summary>
        /// Does nothing without a handler, a selected node or a Tag, so folders are never reported.
        /// A string Tag is loaded as an integration first and passed as AdditionalData. If that
        /// load fails, the user sees an error box and no event is raised.
        /// </summary>
        private void InvokeItemSelected()
        {
            if (ItemSelected != null && tvTaskLibrary.SelectedNode != null)
            {
                if (tvTaskLibrary.SelectedNode.Tag != null)
                {
                    if (tvTaskLibrary.SelectedNode.Tag is Task)
                    {
                        ItemSelected(this, new TaskLibraryItemSelectedEventArgs
                        {
                            SelectedNode = tvTaskLibrary.SelectedNode,
                        });
                    }
                    else if (tvTaskLibrary.SelectedNode.Tag is String)
                    {
                        Workflow wfLibraryItem = LoadIntegration(tvTaskLibrary.SelectedNode);
                        if (wfLibraryItem != null)
                        {
                            ItemSelected(this, new TaskLibraryItemSelectedEventArgs
                            {
                                SelectedNode = tvTaskLibrary.SelectedNode,
                                AdditionalData = wfLibraryItem   // passing in the template we have just loaded
                            });
                        }
                    }
                }
            }
        }

        #region TreeView Events
        private void tvTaskLibrary_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Setting SelectedImageIndex as well keeps the open-folder icon while the node is
            // selected.
            e.Node.ImageIndex = e.Node.SelectedImageIndex = FolderOpenImageIndex;
        }

        private void tvTaskLibrary_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = e.Node.SelectedImageIndex = FolderClosedImageIndex;
        }

        private void tvTaskLibrary_MouseDown(object sender, MouseEventArgs e)
        {
            // Selects the node under the pointer before a context menu opens or a drag starts, so
            // Opening and InvokeItemSelected see that node. Clicking empty space clears the
            // selection.
            tvTaskLibrary.SelectedNode = tvTaskLibrary.GetNodeAt(e.X, e.Y);
        }

        private void tvTaskLibrary_DoubleClick(object sender, EventArgs e)
        {
            InvokeItemSelected();
        }

        private void tvTaskLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ((TreeView)sender).SelectedNode = e.Node;
        }

        /// <summary>
        /// The drag payload carries the node, the current process id, and either the TaskInfo or a
        /// freshly loaded workflow. Each drag of an integration reads its file again, and a failed
        /// load cancels the drag.
        /// </summary>
        private void tvTaskLibrary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;

            int currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;

            if (node != null)
            {
                if (node.Tag != null)
                {
                    if (node.Tag is Task)
                    {
                        DataObject dataObject = new DataObject(new DragTreeTransport()
                        {
                            ProcessId = currentProcessId,
                            DraggedTreeNode = node,
                            Task = node.Tag,
                        });
                        tvTaskLibrary.DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                    else if (node.Tag is String)
                    {
                        Workflow wfLibraryItem = LoadIntegration(node);
                        if (wfLibraryItem != null)
                        {
                            DataObject dataObject = new DataObject(new DragTreeTransport()
                            {
                                ProcessId = currentProcessId,
                                DraggedTreeNode = node,
                                Template = wfLibraryItem
                            });
                            tvTaskLibrary.DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                        }
                    }
                }
            }
        }
        #endregion

        private Workflow LoadIntegration(TreeNode taskNode)
        {
            string integrationName = taskNode.Tag.ToString();

            // Path Example: with Sub-folder  
            //      FullPath = Quaberia Library\HR\New Hire Offboarding\EX Smartsheet + BambooHR to AD - Remove User.wkf
            //      SubPath is the file path beneath the library folders 
            //      -- Root name is in both paths and is removed from the subpath
            //      -- Parent full path is also included, which must be subtracted from subpath
            //      SubPath: HR\New Hire Offboarding\EX Smartsheet + BambooHR to AD - Remove User.wkf
            //      -- Remove HR\New Hire Offboarding\ - since this is the file's parent directory
            //      FileName: EX Smartsheet + BambooHR to AD - Remove User.wkf

            string fileSubPath = taskNode.Parent.FullPath.Substring(_integrationLibraryRoot.Name.Length).TrimStart('\\');
            string filePath = System.IO.Path.Combine(_integrationDirectory, fileSubPath, integrationName);
            var loadResult = RunTime.LoadWorkflow(filePath, this.Log);
            // On success the workflow gets a new Guid Id and its Tasks are replaced by a Clone()
            // of them before it is returned.
            if (loadResult.Success)
            {
                // Clone the loaded workflow
                loadResult.Workflow.Id = Guid.NewGuid().ToString();
                loadResult.Workflow.Tasks = loadResult.Workflow.Tasks.Clone();

                return loadResult.Workflow;
            }
            else
            {
                MessageBox.Show(this, string.Format("Error opening integration. {0}", loadResult.Error), "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        #endregion

        #region OnClicks
        private void btnTaskLibraryClearSearch_Click(object sender, EventArgs e)
        {
            ClearSearch();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refresh Task Library when user clicks on the Refresh option

            RefreshTasksClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rereads the integration directory and keeps the current search text.
        /// </summary>
        private void refreshIntegrationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadIntegrations();
        }
        #endregion

        #region Custom Context Menu Items

        /// <summary>
        /// Add Task is enabled only when the selected node has a Tag, so it stays disabled on
        /// folders.
        /// </summary>
        private void contextTasksLibrary_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool isTaskToAdd = tvTaskLibrary.SelectedNode != null && tvTaskLibrary.SelectedNode.Tag != null;
            addTaskToolStripMenuItem.Enabled = isTaskToAdd;
        }

        private void addTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeItemSelected();
        }

        #endregion

        #region Key Presses
        /// <summary>
        /// Enter in the tree raises ItemSelected. Down in the search box moves focus to the tree
        /// and selects its first root node. The base method is always called afterwards, so the key
        /// is still handled normally.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
                // Add Task when user hits enter in the tree 
                if (keyData == Keys.Enter && tvTaskLibrary.ContainsFocus)
                {
                    InvokeItemSelected();
                }

                // Move arrow focus to tree
                else if (keyData == Keys.Down && txtSearch.Focused)
                {
                    tvTaskLibrary.Focus();
                    if (tvTaskLibrary.Nodes.Count > 0)
                    {
                        tvTaskLibrary.SelectedNode = tvTaskLibrary.Nodes[0];
                    }
                }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. Wiring txtSearch.TextChanged drives all searching, and the image list
        /// keys must stay in the order the index constants assume.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskLibrary));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.txtSearch = new ToolStripSpringTextBox();
            this.btnTaskLibraryClearSearch = new System.Windows.Forms.ToolStripButton();
            this.tvTaskLibrary = new NativeTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextTaskLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextIntegrationLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshIntegrationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextTaskLibrary.SuspendLayout();
            this.contextIntegrationLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtSearch,
            this.btnTaskLibraryClearSearch});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(265, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStripTaskLibrary";
            // 
            // txtSearch
            // 
            this.txtSearch.Cue = "Search";
            this.txtSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(207, 25);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtTaskLibrarySearch_TextChanged);
            // 
            // btnTaskLibraryClearSearch
            // 
            this.btnTaskLibraryClearSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskLibraryClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTaskLibraryClearSearch.Enabled = false;
            this.btnTaskLibraryClearSearch.Image = global::Quaberia.Core.Properties.Resources.find_delete2;
            this.btnTaskLibraryClearSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTaskLibraryClearSearch.Name = "btnTaskLibraryClearSearch";
            this.btnTaskLibraryClearSearch.Size = new System.Drawing.Size(23, 22);
            this.btnTaskLibraryClearSearch.Text = "Clear";
            this.btnTaskLibraryClearSearch.ToolTipText = "Clear Search";
            this.btnTaskLibraryClearSearch.Click += new System.EventHandler(this.btnTaskLibraryClearSearch_Click);
            // 
            // tvTaskLibrary
            // 
            this.tvTaskLibrary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvTaskLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTaskLibrary.FullRowSelect = true;
            this.tvTaskLibrary.HotTracking = true;
            this.tvTaskLibrary.ImageIndex = 0;
            this.tvTaskLibrary.ImageList = this.imageList1;
            this.tvTaskLibrary.ItemHeight = 21;
            this.tvTaskLibrary.Location = new System.Drawing.Point(0, 25);
            this.tvTaskLibrary.Name = "tvTaskLibrary";
            this.tvTaskLibrary.SelectedImageIndex = 0;
            this.tvTaskLibrary.ShowLines = false;
            this.tvTaskLibrary.Size = new System.Drawing.Size(265, 363);
            this.tvTaskLibrary.TabIndex = 4;
            this.tvTaskLibrary.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvTaskLibrary_AfterCollapse);
            this.tvTaskLibrary.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvTaskLibrary_AfterExpand);
            this.tvTaskLibrary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvTaskLibrary_ItemDrag);
            this.tvTaskLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvTaskLibrary_MouseDown);
            this.tvTaskLibrary.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvTaskLibrary_NodeMouseClick);
            this.tvTaskLibrary.DoubleClick += new System.EventHandler(this.tvTaskLibrary_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder.png");
            this.imageList1.Images.SetKeyName(1, "folder_open.png");
            this.imageList1.Images.SetKeyName(2, "task.png");
            this.imageList1.Images.SetKeyName(3, "application.png");
            // 
            // contextTaskLibrary
            // 
            this.contextTaskLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTaskToolStripMenuItem});
            this.contextTaskLibrary.Name = "contextTasksRefresh";
            this.contextTaskLibrary.Size = new System.Drawing.Size(181, 48);
            this.contextTaskLibrary.Opening += new System.ComponentModel.CancelEventHandler(this.contextTasksLibrary_Opening);
            // 
            // addTaskToolStripMenuItem
            // 
            this.addTaskToolStripMenuItem.Name = "addTaskToolStripMenuItem";
            this.addTaskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addTaskToolStripMenuItem.Text = "Add Task";
            this.addTaskToolStripMenuItem.Click += new System.EventHandler(this.addTaskToolStripMenuItem_Click);
            // 
            // contextIntegrationLibrary
            // 
            this.contextIntegrationLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshIntegrationsToolStripMenuItem});
            this.contextIntegrationLibrary.Name = "contextTemplatesRefresh";
            this.contextIntegrationLibrary.Size = new System.Drawing.Size(114, 26);
            // 
            // refreshIntegrationsToolStripMenuItem
            // 
            this.refreshIntegrationsToolStripMenuItem.Name = "refreshIntegrationsToolStripMenuItem";
            this.refreshIntegrationsToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.refreshIntegrationsToolStripMenuItem.Text = "Refresh";
            this.refreshIntegrationsToolStripMenuItem.Click += new System.EventHandler(this.refreshIntegrationsToolStripMenuItem_Click);
            // 
            // TaskLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvTaskLibrary);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TaskLibrary";
            this.Size = new System.Drawing.Size(265, 388);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextTaskLibrary.ResumeLayout(false);
            this.contextIntegrationLibrary.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
