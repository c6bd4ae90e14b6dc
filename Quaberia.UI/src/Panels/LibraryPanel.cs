/*
 * A WinForms control that shows the workflow library as a tree with a "My Workflows" root and, if
 * dashboard files exist, a "My Dashboards" root. A node is a file when its Tag holds a file name
 * with extension, and a folder when its Tag is null; disk paths are rebuilt from
 * RunTime.WorkingDirectory plus the node's FullPath. Rename, drag-and-drop, clone, delete, new
 * folder and import change the disk first, then the tree, then the repository and schedules where
 * enabled. The _renamingNode flag blocks double-click, run and edit while a label edit is in
 * progress. The constructor adds only empty roots; LoadLibrary fills them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Quaberia.Core;
using Quaberia.Core.Interfaces;

using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.UI;
using Quaberia.Core.Objects;

using Quaberia.UI.Objects;

using Quaberia.Dashboards.Core.Helpers;

using Quaberia.Authentication.Core;


using System.Diagnostics;

namespace Quaberia.UI.Panels
{
    public class LibraryPanel : UserControl
    {
        #region Events

        /// <summary>
        /// All three delegates carry a FileEventArgs whose Path is the full path of an existing
        /// file, built by GetSelectedFilePath.
        /// </summary>
        public delegate void FileDoubleClickEventHandler(object sender, FileEventArgs e);
        public delegate void RunFileEventHandler(object sender, FileEventArgs e);
        public delegate void EditFileEventHandler(object sender, FileEventArgs e);

        #endregion

        #region Properties

        /// <summary>
        /// Passed on to RunTime.CloneWorkflow and to each WorkflowPackageForm; nothing else here
        /// writes to it.
        /// </summary>
        public ILog Log { get; set; }

        #endregion

        /// <summary>
        /// Raised only for a left-button double-click on a file node whose file exists, and never
        /// while a rename is pending.
        /// </summary>
        public event FileDoubleClickEventHandler FileDoubleClick;
        public event RunFileEventHandler RunFile;
        public event EditFileEventHandler EditFile;

        /// <summary>
        /// Set by RenameSelectedItem and BeforeLabelEdit and cleared at the end of AfterLabelEdit;
        /// while true, DoubleClick, Run and Edit do nothing.
        /// </summary>
        private bool _renamingNode = false;
        /// <summary>
        /// Indexes into imageList1; they must match the order of the images keyed in
        /// InitializeComponent (folder, open folder, application, dashboard).
        /// </summary>
        const int ClosedFolderIcon = 0;
        const int OpenFolderIcon = 1;
        const int WorkflowIcon = 2;
        const int DashboardIcon = 3;

        private IContainer components;
        private NativeTreeView tvLibrary;
        private ImageList imageList1;
        private ContextMenuStrip contextWorkflows;
        private ToolStripMenuItem runToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem newFolderToolStripMenuItem;
        private ToolStripMenuItem openLocationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem cloneToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem exportWorkflowToolStripMenuItem;

        #region Constructors
        public LibraryPanel()
        {
            InitializeComponent();

            // Add nodes
            TreeNode workflowsNode = new TreeNode();
            // The Name is the key that LoadLibrary uses to find this root again; the root's Tag
            // stays null, so it counts as a folder.
            workflowsNode.Name = workflowsNode.Text = "My Workflows";
            workflowsNode.ContextMenuStrip = contextWorkflows;
            tvLibrary.Nodes.Add(workflowsNode);

			// If the dashboard directory is missing, GetFiles throws, the empty catch swallows it,
			// and no dashboard root is added. This root exists only if at least one .zdb file was
			// found at construction; LoadLibrary never creates it later.
			try
            {
				string[] dashboardFiles = Directory.GetFiles(RunTime.DashboardDirectory, "*.zdb", SearchOption.AllDirectories);
				if (dashboardFiles != null && dashboardFiles.Any())
				{
					TreeNode dashboardsNode = new TreeNode();
                    dashboardsNode.Name = dashboardsNode.Text = "My Dashboards";
	    	        dashboardsNode.ContextMenuStrip = contextWorkflows;
		            tvLibrary.Nodes.Add(dashboardsNode);
				}
            }
            catch { }
        }
        #endregion

        #region Events
        /// <summary>
        /// The &amp;&amp; binds tighter than ||, so the call goes ahead either when both arguments
        /// are null (a direct call from code) or when e is a left-button MouseEventArgs.
        /// </summary>
        private void tvLibrary_DoubleClick(object sender, EventArgs e)
        {
            // Only carry out the double click stuff if:
            // The event handler is attached
            // The RenameNode event has not just been queued
            // The double click wasn't the rename event
            if (!_renamingNode && FileDoubleClick != null &&
                (sender == null && e == null ||
                ((MouseEventArgs)e).Button == MouseButtons.Left))
            {
                // Get the selected file path
                string file = "";
                if (tvLibrary.IsNotNull())
                {
                    // For a folder or an empty selection this yields null, and File.Exists(null)
                    // is false, so no event is raised.
                    file = GetSelectedFilePath();
                }

                // If the file is a valid workflow, raise the event
                if (File.Exists(file))
                {
                    FileDoubleClick(this, new FileEventArgs { Path = file });
                }
            }
        }

        /// <summary>
        /// e.Label is null when the edit is cancelled; in that case nothing is renamed, but
        /// LabelEdit and _renamingNode are still reset at the end.
        /// </summary>
        private void tvLibrary_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // if not null
            // Check if label starts or ends with space
            if (e.Label != null)
            {
                // Cancelling the edit makes the tree keep the node's old text, so disk and tree
                // stay in step.
                if (e.Label.StartsWith(" ") || e.Label.EndsWith(" "))
                {
                    MessageBox.Show(this, "The name can't begin or end with a space.", "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.CancelEdit = true;
                }
                else
                {

                    // If this is a folder
                    if (e.Node.Tag == null)
                    {
                        // Collects the distinct label characters that appear in
                        // Path.GetInvalidPathChars through a cross join. For example, "a|b|" gives
                        // just '|'. Folders are checked against this path set; files below use the
                        // file-name set.
                        IEnumerable<char> invalidChars = e.Label.SelectMany(c => Path.GetInvalidPathChars(), (c, c2) => new { c, c2 }).Where(pair => pair.c == pair.c2).Select(pair => pair.c).Distinct();
                        if (invalidChars.Count() == 0)
                        {
                            // With FullPath "My Workflows\Reports" and label "Sales", oldPath is
                            // WorkingDirectory\My Workflows\Reports and newPath is
                            // WorkingDirectory\My Workflows\Sales.
                            string oldPath = Path.Combine(RunTime.WorkingDirectory, e.Node.FullPath);
                            string newPath = Path.Combine(Path.GetDirectoryName(oldPath), e.Label);
                            // An existing target is refused rather than merged, so the folder is
                            // never moved into an existing folder.
                            if (!Directory.Exists(newPath))
                            {
                                Directory.Move(oldPath, newPath); // Rename the folder
                                //Rename the data directory with same path
                                string path = e.Node.FullPath;
                                // Drops the root segment, so "My Workflows\Reports\Q1" becomes
                                // "Reports\Q1". The data directory and schedule folders are
                                // addressed without the root node's name.
                                path = path.Substring(path.IndexOf('\\') + 1);
                                //Data Directory
                                string oldDataPath = Path.Combine(RunTime.DataDirectory, path);
                                // The new data folder is a sibling of the old one, so only the
                                // last segment changes.
                                string newDataPath = Path.Combine(Path.GetDirectoryName(oldDataPath), e.Label);
                                //Only if directory exists and doesn't already exist
                                if (Directory.Exists(oldDataPath) && !Directory.Exists(newDataPath))
                                {
                                    // A missing data folder, or one whose new name is already
                                    // taken, is left as it is; the workflow folder rename above
                                    // still stands.
                                    Directory.Move(oldDataPath, newDataPath);
                                }

                                //Rename schedule folders too
                                string oldDateScheduleFolderPath = Path.Combine("Quaberia", path);
                                // Schedule folders are addressed as "Quaberia" plus the relative
                                // path. For "Reports\Q1" renamed to "Q2", the old folder is
                                // Quaberia\Reports\Q1 and the new one is Quaberia\Reports\Q2.
                                string newDateScheduleFolderPath = Path.Combine("Quaberia", path.ReplaceLastOccurrence(Path.GetFileName(path), e.Label)); //path will end with filename so can be replaced
                                ScheduleHelper.RenameFolder(oldDateScheduleFolderPath, newDateScheduleFolderPath);

                                // Because child paths are built from the folder node's Text, every
                                // child's FullPath now resolves into the renamed folder.
                                e.Node.Text = e.Label; // Rename the node

                                // A value of 1 means repository integration is on; any other value
                                // skips the commit.
                                if (Settings.Instance.RepositoryEnabled == 1) //SVN enabled
                                {
                                    //Rename the folder in the repository
                                    RepositoryHelper.RenameWorkflowFolderCommit(oldPath, newPath);
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Folder already exists: " + e.Label, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.CancelEdit = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, string.Format("Path name contains invalid characters: {0}", string.Join(",", invalidChars)), "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.CancelEdit = true;
                        }
                    }
                    else
                    {
                        // File names are checked against the stricter GetInvalidFileNameChars set,
                        // which also rejects separators.
                        IEnumerable<char> invalidChars = e.Label.SelectMany(c => Path.GetInvalidFileNameChars(), (c, c2) => new { c, c2 }).Where(pair => pair.c == pair.c2).Select(pair => pair.c).Distinct();
                        if (invalidChars.Count() == 0)
                        {
                            // The node's Text and FullPath lack the extension, so it is read from
                            // the Tag. For example, Tag "Sales.wkf" gives ".wkf", and oldPath
                            // becomes WorkingDirectory\My Workflows\Sales.wkf.
                            string extension = GetFileExtension(e.Node);
                            string oldPath = Path.Combine(RunTime.WorkingDirectory, e.Node.FullPath) + extension;
                            string newPath = Path.Combine(Path.GetDirectoryName(oldPath), e.Label) + extension;
                            if (!File.Exists(newPath))
                            {
                                File.Move(oldPath, newPath);
                                // The Tag must hold the new file name, or GetSelectedFilePath and
                                // GetFileExtension would still resolve the old one.
                                e.Node.Tag = Path.GetFileName(newPath);

                                // Pluck out the directory names
                                string oldWorkingDirectory = RunTime.GetWorkingDirectory(oldPath, false);
                                string newWorkingDirectory = RunTime.GetWorkingDirectory(newPath, false);

                                // Only perform the move if:
                                // The destination folder doesn't already exist
                                // The source directory still exists
                                if (Directory.Exists(oldWorkingDirectory) &&
                                    !Directory.Exists(newWorkingDirectory))
                                {
                                    Directory.Move(oldWorkingDirectory, newWorkingDirectory);
                                }

                                if (Settings.Instance.RepositoryEnabled == 1) //SVN enabled
                                {
                                    //Rename the file in the repository
                                    RepositoryHelper.RenameWorkflowCommit(oldPath, newPath);
                                }

                                //Rename schedules
                                try
                                {
                                    // If updating the schedule fails, a message is shown but the
                                    // rename is not undone; the file, folder and repository
                                    // changes stay.
                                    ScheduleHelper.MoveSchedule(oldPath, newPath);
                                }
                                catch (Exception oEx)
                                {
                                    MessageBox.Show(this, string.Format("Failed to update the scheduled task: {0}", oEx.Message), "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                            }
                            else
                            {
                                MessageBox.Show(this, "File already exists: " + e.Label, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.CancelEdit = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, string.Format("File name contains invalid characters: {0}", string.Join(",", invalidChars)), "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.CancelEdit = true;
                        }
                    }
                }
            }

            // Disable label editing
            e.Node.TreeView.LabelEdit = false;

            // Re-enable the double click
            _renamingNode = false;
        }

        /// <summary>
        /// Also covers edits the tree starts on its own, so a double-click that arrives during the
        /// edit is ignored.
        /// </summary>
        private void tvLibrary_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Delay the double click
            _renamingNode = true;
        }

        /// <summary>
        /// Handles any mouse button. Over empty space GetNodeAt returns null, which clears the
        /// selection.
        /// </summary>
        private void tvLibrary_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView tv = new TreeView().GetFromSender((TreeView)sender);

            // Select the node on right click, this is necessary for the context menu. 
            tv.SelectedNode = tv.GetNodeAt(e.X, e.Y);
        }

        private void tvLibrary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Get the sender
            TreeView tv = new TreeView().GetFromSender(sender);

            // Only file nodes (string Tag) start a drag; folders and roots have a null Tag and
            // cannot be dragged.
            if (e.Item is TreeNode)
            {
                TreeNode node = (TreeNode)e.Item;
                if (node.Tag is string)
                {
                    // Set up the drag transport object
                    int currentProcessId = Process.GetCurrentProcess().Id;
                    // The process id lets IsDraggingFile reject a transport dragged in from
                    // another running instance, whose TreeNode would not belong to this tree.
                    DataObject data = new DataObject(new DragTreeTransport { ProcessId = currentProcessId, DraggedTreeNode = node, Task = node.Tag });

                    // Initiate the drag operation
                    tv.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }

        private void tvLibrary_DragOver(object sender, DragEventArgs e)
        {
            // The effect and selection are reset on every move, so the highlight follows the
            // pointer and a drop over an invalid spot is refused.
            e.Effect = DragDropEffects.None;
            tvLibrary.SelectedNode = null;
            if (IsDraggingFile(e))//The node being dragged is a file
            {
                // Gain focus
                tvLibrary.Select();

                // Get hover node
                TreeNode destination = tvLibrary.GetNodeAt(tvLibrary.PointToClient(new Point(e.X, e.Y)));
                // A valid target is a folder node (null Tag) that is not the dragged file's
                // current parent, so a drop that would change nothing is refused.
                if (destination != null && destination.Tag == null && ((DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport))).DraggedTreeNode.Parent != destination)
                {
                    tvLibrary.SelectedNode = destination;
                    e.Effect = DragDropEffects.Move;
                }
            }

            // Auto scroll
            tvLibrary.AutoScroll();
        }

        private void tvLibrary_DragEnter(object sender, DragEventArgs e)
        {
            // Checked once on entry; DragOver then narrows the effect to the node under the
            // pointer.
            if (IsDraggingFile(e))
            {
                // Ok
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void tvLibrary_DragDrop(object sender, DragEventArgs e)
        {
            // Get the dragged data
            TreeNode nodeToMove = ((DragTreeTransport)e.Data.GetData(typeof(DragTreeTransport))).DraggedTreeNode;

            // Get destination node
            TreeNode destinationNode = tvLibrary.GetNodeAt(tvLibrary.PointToClient(new Point(e.X, e.Y)));

            // Are the nodes different
            if (nodeToMove != null && destinationNode != null)
            {
                // Example: dragging FullPath "My Workflows\A\Sales" with Tag "Sales.wkf" onto "My
                // Workflows\B" gives the old path ...\My Workflows\A\Sales.wkf and the new path
                // ...\My Workflows\B\Sales.wkf.
                string extension = GetFileExtension(nodeToMove);
                string oldFilePath = Path.Combine(RunTime.WorkingDirectory, nodeToMove.FullPath) + extension;
                string filename = Path.GetFileName(oldFilePath);
                string newFilePath = Path.Combine(RunTime.WorkingDirectory, destinationNode.FullPath, filename);

                // Only work if the new location doesn't already exist
                if (File.Exists(newFilePath))
                {
                    MessageBox.Show(this, "A file with the same name already exists in that location", "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (GetRootNode(nodeToMove) != GetRootNode(destinationNode))
                {
                    // Comparing root nodes keeps workflows and dashboards in their own trees,
                    // since each root maps to a separate top folder.
                    MessageBox.Show(this, "Can't move a file from to " + GetRootNode(nodeToMove).Name + " to " + GetRootNode(destinationNode).Name, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Move the file
                    File.Move(oldFilePath, newFilePath);

                    // Pluck out the directory names
                    string oldWorkingDirectory = RunTime.GetWorkingDirectory(oldFilePath, false);
                    string newWorkingDirectory = RunTime.GetWorkingDirectory(newFilePath, false);

                    // Only perform the move if:
                    // The destination folder doesn't already exist
                    // The source directory still exists
                    if (Directory.Exists(oldWorkingDirectory) &&
                        !Directory.Exists(newWorkingDirectory))
                    {
                        // The destination folder may have no data folder yet.
                        Directory.CreateDirectory(Path.GetDirectoryName(newWorkingDirectory));
                        Directory.Move(oldWorkingDirectory, newWorkingDirectory);
                    }

                    //Move schedules
                    try{
                        // A schedule error is reported, but the file and its folder have already
                        // moved, so the tree is still updated below.
                        ScheduleHelper.MoveSchedule(oldFilePath, newFilePath);
                    }catch(Exception oEx) {
                        MessageBox.Show(this, string.Format("Failed to update the scheduled task: {0}", oEx.Message), "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Update the nodes
                    nodeToMove.Parent.Nodes.Remove(nodeToMove); // Remove from old tree
                    // The node is removed from its old collection first, because WinForms does not
                    // let a TreeNode sit in two node collections at once.
                    destinationNode.Nodes.Add(nodeToMove); // Add to new tree
                    destinationNode.Expand();
                }
            }
        }

        private void tvLibrary_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Only nodes with children expand, which here means folders, so file icons are never
            // swapped.
            e.Node.ImageIndex = e.Node.SelectedImageIndex = OpenFolderIcon;
        }

        private void tvLibrary_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = e.Node.SelectedImageIndex = ClosedFolderIcon;
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// The menu enables this item only for folders, so the new folder is always created inside
        /// a folder node.
        /// </summary>
        private void newFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvLibrary.SelectedNode != null)
            {
                string filename = FileHelper.GetUniqueFolder(Path.Combine(RunTime.WorkingDirectory, tvLibrary.SelectedNode.FullPath), "New Folder");
                Directory.CreateDirectory(filename);
                // The unique full path is reduced to its last segment, because the node's Text
                // must be just the folder name for FullPath to rebuild the path.
                filename = Path.GetFileName(filename);
                TreeNode node = new TreeNode
                {
                    Name = filename,
                    Text = filename, ContextMenuStrip = contextWorkflows
                };
                tvLibrary.SelectedNode.Nodes.Add(node);
                tvLibrary.SelectedNode = node;
                tvLibrary.SelectedNode.EnsureVisible();

                // Goes straight into renaming the new folder. Without Manage access,
                // RenameSelectedItem shows a message and the folder keeps the name it was created
                // with.
                RenameSelectedItem();
            }
        }

        private void OpenLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A file path gets its extension added and opens Explorer with the file selected; a
            // folder opens directly. If nothing exists on disk, nothing happens.
            if (tvLibrary?.SelectedNode != null)
            {
                string path = Path.Combine(RunTime.WorkingDirectory, tvLibrary.SelectedNode.FullPath);

                // Is a file or directory
                if (tvLibrary.SelectedNode.Tag != null)
                {
                    path += GetFileExtension(tvLibrary.SelectedNode);
                    if (File.Exists(path))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
                    }
                }
                else if (Directory.Exists(path))
                {
                    System.Diagnostics.Process.Start("explorer.exe", path);
                }
            }
        }

        private void cloneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Make sure folders can't be cloned
            if (tvLibrary.SelectedNode != null && tvLibrary.SelectedNode.Tag != null)
            {
                try
                {
                    string oldPath = GetSelectedFilePath();
                    string directory = Path.GetDirectoryName(oldPath);
                    string oldWorkflowName = Path.GetFileNameWithoutExtension(oldPath);
                    // The clone goes in the same folder with the same extension; the new node is
                    // added only if CloneWorkflow reports success.
                    string workflowCloneFilepath = FileHelper.GetUniqueFilename(directory, oldWorkflowName, GetFileExtension(tvLibrary.SelectedNode));

                    if (RunTime.CloneWorkflow(oldPath, workflowCloneFilepath, Log))
                    {
                        tvLibrary.SelectedNode.Parent.Nodes.Add(new TreeNode
                        {
                            Name = Path.GetFileNameWithoutExtension(workflowCloneFilepath),
                            Text = Path.GetFileNameWithoutExtension(workflowCloneFilepath),
                            Tag = Path.GetFileName(workflowCloneFilepath),
                            ImageIndex = WorkflowIcon,
                            SelectedImageIndex = WorkflowIcon,
                            ContextMenuStrip = contextWorkflows
                        });

                        //Add to repository
                        if (Settings.Instance.RepositoryEnabled == 1) //SVN enabled
                        {
                            RepositoryHelper.WorkflowCommit(workflowCloneFilepath, true);
                        }
                    }
                }
                catch (Exception oEx)
                {
                    MessageBox.Show(this, oEx.Message, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameSelectedItem();
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Confirm trying to run a valid workflow file
            if (tvLibrary.SelectedNode != null && !_renamingNode && RunFile != null)
            {
                // Get the selected file path
                string file = "";
                if (tvLibrary.IsNotNull())
                {
                    file = GetSelectedFilePath();
                }
                if (File.Exists(file))
                {
                    RunFile(this, new FileEventArgs { Path = file });
                }
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Confirm trying to edit a valid workflow file
            if (tvLibrary.SelectedNode != null && !_renamingNode && EditFile != null)
            {
                // Get the selected file path
                string file = "";
                if (tvLibrary.IsNotNull())
                {
                    file = GetSelectedFilePath();
                }
                if (File.Exists(file))
                {
                    EditFile(this, new FileEventArgs { Path = file });
                }
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilds the children of both roots from disk, discarding any unsaved tree state.
            LoadLibrary();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedNode();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selected folder (Import is enabled only for folders) becomes the package
            // destination; the tree is reloaded only when the dialog returns OK.
            if (tvLibrary.SelectedNode != null)
            {
                // As the library's files are named: under Mono FullPath joins the folders with '\'.
                string destinationPath = Path.GetFullPath(Path.Combine(RunTime.WorkingDirectory, tvLibrary.SelectedNode.FullPath));

                using (WorkflowPackageForm oPackageForm = new WorkflowPackageForm(true, Log))
                {
                    oPackageForm.DestinationFolder = destinationPath;

                    if (oPackageForm.ShowDialog() == DialogResult.OK)
                    {
                        LoadLibrary();
                    }
                }
            }
        }

        private void exportWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Export needs Manage access to Workflows; otherwise the reason from the access check
            // is shown.
            var oEditCheck = RunTime.CheckUserAccess("Workflows", AccessLevel.Manage, "export workflows");

            if (oEditCheck.HasAccess)
            {
                string sWorkflowFile = GetSelectedFilePath();

                // A folder selection gives null here, so no dialog opens.
                if (!String.IsNullOrEmpty(sWorkflowFile))
                {
                    using (WorkflowPackageForm oPackageForm = new WorkflowPackageForm(false, Log))
                    {
                        oPackageForm.WorkflowFile = sWorkflowFile;
                        oPackageForm.ShowDialog();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, oEditCheck.Reason, "No Access", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
        }

        /// <summary>
        /// The menu is attached to nodes, and MouseDown selects the node under the pointer before
        /// the menu opens, so SelectedNode is the clicked node. Items are toggled by file or
        /// folder, and editing items depend on Manage access.
        /// </summary>
        private void contextWorkflowsRefresh_Opening(object sender, CancelEventArgs e)
        {
            // Under Mono a menu that the tree opens for a node has no SourceControl; the menu belongs
            // only to this panel's tree.
            TreeView oSourceContext = (TreeView)(this.contextWorkflows.SourceControl ?? tvLibrary);
            var bCanEdit = RunTime.UserManager.AreaAccess("Workflows") == AccessLevel.Manage;

            // The menu is never assigned to the tree itself, so a selected node is assumed here.
            if (oSourceContext.SelectedNode.Tag != null)
            {
                //This is a file
                refreshToolStripMenuItem.Enabled = false;
                newFolderToolStripMenuItem.Enabled = false;
                openLocationToolStripMenuItem.Text = "Open File Location";
                runToolStripMenuItem.Enabled = true;
                editToolStripMenuItem.Enabled = true;
                renameToolStripMenuItem.Enabled = bCanEdit;
                deleteToolStripMenuItem.Enabled = bCanEdit;
                cloneToolStripMenuItem.Enabled = bCanEdit;
                importToolStripMenuItem.Enabled = false;
                exportWorkflowToolStripMenuItem.Enabled = bCanEdit;
            }
            else
            {
                //This is a folder
                refreshToolStripMenuItem.Enabled = true;
                // Rename on a folder is enabled whatever bCanEdit is; RenameSelectedItem checks
                // access itself and shows the reason if access is denied.
                newFolderToolStripMenuItem.Enabled = bCanEdit;
                openLocationToolStripMenuItem.Text = "Open Folder Location";
                runToolStripMenuItem.Enabled = false;
                editToolStripMenuItem.Enabled = false;
                cloneToolStripMenuItem.Enabled = false;
                importToolStripMenuItem.Enabled = bCanEdit;
                exportWorkflowToolStripMenuItem.Enabled = false;

                // Can't delete root folders
                if (oSourceContext.SelectedNode.Level == 0)
                {
                    // Level 0 nodes are the fixed roots that LoadLibrary looks up by name, so they
                    // must not be renamed or deleted.
                    deleteToolStripMenuItem.Enabled = false;
                    renameToolStripMenuItem.Enabled = false;
                }
                else
                {
                    deleteToolStripMenuItem.Enabled = bCanEdit;
                    renameToolStripMenuItem.Enabled = true;
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Joins the parent's FullPath with the file name from the Tag. For example, parent "My
        /// Workflows\A" and Tag "Sales.wkf" give WorkingDirectory\My Workflows\A\Sales.wkf. Returns
        /// null when there is no selection or a folder is selected.
        /// </summary>
        public string GetSelectedFilePath()
        {
            if (tvLibrary.SelectedNode != null && tvLibrary.SelectedNode.Tag != null)
            {
                return Path.Combine(RunTime.WorkingDirectory, tvLibrary.SelectedNode.Parent.FullPath, tvLibrary.SelectedNode.Tag.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns the extension with its dot, such as ".zdb", or null for folders. Appending a
        /// null string adds nothing.
        /// </summary>
        private string GetFileExtension(TreeNode node)
        {
            // get the file extension from the path node represents
            if (node != null && node.Tag != null && node.Tag is string)
            {
                return Path.GetExtension(node.Tag as string);
            }
            return null;
        }

        /// <summary>
        /// The "My Workflows" root must exist, which the constructor ensures. Each root's children
        /// are cleared before repopulating, so calling this twice does not duplicate nodes.
        /// </summary>
        public void LoadLibrary()
        {
            //Libraries Section
            TreeNode workflowsRootNode = tvLibrary.Nodes["My Workflows"];

            //Libraries and Saved Views
            workflowsRootNode.Nodes.Clear();
            workflowsRootNode.PopulateFromFilesystem(RunTime.WorkflowDirectory, "*.wkf", contextWorkflows, ClosedFolderIcon, WorkflowIcon);
            workflowsRootNode.Expand();

	    	//Dashboards Section
            TreeNode[] dashboardTreeResults = tvLibrary.Nodes.Find("My Dashboards", true);
	    	// The dashboards root is refreshed only if the constructor created it.
	    	if (dashboardTreeResults != null && dashboardTreeResults.Any())
	    	{
		    	TreeNode dashboardsRootNode = tvLibrary.Nodes["My Dashboards"];

			    dashboardsRootNode.Nodes.Clear();
                dashboardsRootNode.PopulateFromFilesystem(RunTime.DashboardDirectory, "*.zdb", contextWorkflows, ClosedFolderIcon, DashboardIcon);
                dashboardsRootNode.Expand();
            }
           
        }

        /// <summary>
        /// Deletes the selected file or folder from disk and the tree after a Yes/No confirmation,
        /// then records the deletion in the repository when enabled.
        /// </summary>
        private void DeleteSelectedNode()
        {
            if (tvLibrary.SelectedNode != null)
            {
                if (tvLibrary.SelectedNode.Tag != null)
                {
                    // Get the file path
                    string filepath = GetSelectedFilePath();

                    // Is the file currently open? We don't want to stay pointing to a deleted file!
                    if (RunTime.ActiveWorkflow == null ||
                       RunTime.ActiveWorkflow.IsTemporary ||
                       !string.Equals(Path.GetFullPath(filepath), RunTime.ActiveWorkflow.FilePath, StringComparison.OrdinalIgnoreCase))
                    {
                        // Confirm this deletion
                        string filename = tvLibrary.SelectedNode.Text;
                        if (MessageBox.Show(this, "Are you sure you want to delete the file '" + filename + "'?", "Quaberia Workflow", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {

                            // A dashboard is deleted from the server first; on failure the method
                            // returns before the local file or node is touched.
                            if (Path.GetExtension(filepath) == ".zdb")
                            {
                                //Remove from tables and delete definition file
                                var oDeleteResult = DashboardHelper.DeleteDashboardFromServer(filepath);
                           
                                if (!oDeleteResult.success)
                                {
                                    MessageBox.Show(this, oDeleteResult.error, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }

                            RunTime.DeleteWorkflow(filepath);
                            tvLibrary.SelectedNode.Remove();

                            // Only .wkf files are committed to the repository; dashboard deletions
                            // never are.
                            if (Path.GetExtension(filepath) == ".wkf" && Settings.Instance.RepositoryEnabled == 1) //SVN enabled
                            { 
                                RepositoryHelper.DeleteWorkflowCommit(filepath);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "You can't delete the file that is currently open.", "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Confirm this deletion
                    string sFolderName = tvLibrary.SelectedNode.Text;
                    if (MessageBox.Show(this, $"Are you sure you want to delete folder \"{sFolderName}\"?", "Quaberia Workflow", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string folder = Path.Combine(RunTime.WorkingDirectory, tvLibrary.SelectedNode.FullPath);
                        // Deletes recursively, including every workflow in the folder, after the
                        // single confirmation above.
                        Directory.Delete(folder, true);
                        tvLibrary.SelectedNode.Remove();

                        // Only folders under the workflow directory have a repository counterpart,
                        // so dashboard folders are skipped.
                        if (new DirectoryInfo(folder).IsSubDirectory(RunTime.WorkflowDirectory) &&
                            Settings.Instance.RepositoryEnabled == 1) //SVN enabled
                        {
                            //Delete the folder from the repository
                            RepositoryHelper.DeleteWorkflowFolderCommit(folder);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns on LabelEdit only for the duration of one edit; AfterLabelEdit turns it off again,
        /// so a plain click cannot start a rename.
        /// </summary>
        public void RenameSelectedItem()
        {
            var oEditCheck = RunTime.CheckUserAccess("Workflows", AccessLevel.Manage, "rename a workflow");

            if (oEditCheck.HasAccess)
            {
                if (tvLibrary.SelectedNode != null)
                {
                    _renamingNode = true; // Delay the double click
                    tvLibrary.LabelEdit = true; // Allow editing
                    tvLibrary.SelectedNode.BeginEdit();
                }
            }
            else
            {
                MessageBox.Show(this, oEditCheck.Reason, "No Access", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool IsDraggingFile(DragEventArgs e)
        {
            bool dataPresent = false;
            // Looks up the transport by a format name string; a drag from outside the app carries
            // no such data and yields null.
            DragTreeTransport transport = (DragTreeTransport)e.Data.GetData("Quaberia.Core.Objects.DragTreeTransport");
            if (transport != null)
            {
                int processID = Process.GetCurrentProcess().Id;
                if (transport.ProcessId == processID)
                {
                    // Reads Tag's type directly; only nodes whose Tag is a string (files) are
                    // accepted, matching what ItemDrag lets start.
                    if (transport.DraggedTreeNode.Tag.GetType() == typeof(string))
                    {
                        dataPresent = true;
                    }
                }
            }
            return dataPresent;
        }

        /// <summary>
        /// Walks up Parent recursively until a node without a parent is found; the recursion depth
        /// equals the node's Level.
        /// </summary>
        private TreeNode GetRootNode(TreeNode node)
        {
            if (node.Parent != null)
            {
                return GetRootNode(node.Parent);
            }
            return node;
        }
        #endregion

        #region Designer Support
        /// <summary>
        /// components owns the context menu and the image list, so they are disposed with this
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code. It builds the context menu, loads imageList1 in the order the icon
        /// constants assume, and wires every tree and menu handler in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryPanel));
            this.contextWorkflows = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWorkflowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvLibrary = new Quaberia.Core.UI.NativeTreeView();
            this.contextWorkflows.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextWorkflows
            // 
            this.contextWorkflows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolStripSeparator14,
            this.refreshToolStripMenuItem,
            this.newFolderToolStripMenuItem,
            this.openLocationToolStripMenuItem,
            this.toolStripSeparator13,
            this.renameToolStripMenuItem,
            this.cloneToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator18,
            this.importToolStripMenuItem,
            this.exportWorkflowToolStripMenuItem});
            this.contextWorkflows.Name = "contextWorkflowsRefresh";
            this.contextWorkflows.Size = new System.Drawing.Size(153, 242);
            this.contextWorkflows.Opening += new System.ComponentModel.CancelEventHandler(this.contextWorkflowsRefresh_Opening);
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.runToolStripMenuItem.Text = "Run";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(149, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            this.newFolderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.newFolderToolStripMenuItem.Text = "New Folder";
            this.newFolderToolStripMenuItem.Click += new System.EventHandler(this.newFolderToolStripMenuItem_Click);
            // 
            // openLocationToolStripMenuItem
            // 
            this.openLocationToolStripMenuItem.Name = "openLocationToolStripMenuItem";
            this.openLocationToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openLocationToolStripMenuItem.Text = "Open Location";
            this.openLocationToolStripMenuItem.Click += new System.EventHandler(this.OpenLocationToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(149, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // cloneToolStripMenuItem
            // 
            this.cloneToolStripMenuItem.Name = "cloneToolStripMenuItem";
            this.cloneToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cloneToolStripMenuItem.Text = "Clone";
            this.cloneToolStripMenuItem.Click += new System.EventHandler(this.cloneToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(149, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportWorkflowToolStripMenuItem
            // 
            this.exportWorkflowToolStripMenuItem.Name = "exportWorkflowToolStripMenuItem";
            this.exportWorkflowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exportWorkflowToolStripMenuItem.Text = "Export";
            this.exportWorkflowToolStripMenuItem.Click += new System.EventHandler(this.exportWorkflowToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder.png");
            this.imageList1.Images.SetKeyName(1, "folder_open.png");
            this.imageList1.Images.SetKeyName(2, "application.png");
            this.imageList1.Images.SetKeyName(3, "dashboard.png");
            // 
            // tvLibrary
            // 
            this.tvLibrary.AllowDrop = true;
            this.tvLibrary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLibrary.FullRowSelect = true;
            this.tvLibrary.HotTracking = true;
            this.tvLibrary.ImageIndex = 0;
            this.tvLibrary.ImageList = this.imageList1;
            this.tvLibrary.ItemHeight = 18;
            this.tvLibrary.Location = new System.Drawing.Point(0, 0);
            this.tvLibrary.Name = "tvLibrary";
            this.tvLibrary.SelectedImageIndex = 0;
            this.tvLibrary.ShowLines = false;
            this.tvLibrary.ShowRootLines = false;
            this.tvLibrary.Size = new System.Drawing.Size(264, 415);
            this.tvLibrary.TabIndex = 4;
            this.tvLibrary.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvLibrary_BeforeLabelEdit);
            this.tvLibrary.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvLibrary_AfterLabelEdit);
            this.tvLibrary.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvLibrary_AfterCollapse);
            this.tvLibrary.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvLibrary_AfterExpand);
            this.tvLibrary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvLibrary_ItemDrag);
            this.tvLibrary.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvLibrary_DragDrop);
            this.tvLibrary.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvLibrary_DragEnter);
            this.tvLibrary.DragOver += new System.Windows.Forms.DragEventHandler(this.tvLibrary_DragOver);
            this.tvLibrary.DoubleClick += new System.EventHandler(this.tvLibrary_DoubleClick);
            this.tvLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvLibrary_MouseDown);
            // 
            // LibraryPanel
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvLibrary);
            this.Name = "LibraryPanel";
            this.Size = new System.Drawing.Size(264, 415);
            this.contextWorkflows.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
