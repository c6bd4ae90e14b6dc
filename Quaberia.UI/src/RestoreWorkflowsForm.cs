/*
 * Finds workflow files that fail to parse as XML and restores them from backup files, with the
 * work done on a BackgroundWorker. On load, every .wkf file under RunTime.WorkflowDirectory is
 * read into _workflows. Verify loads each one and queues the failing ones as RestoreWorkflow
 * entries, and the completion handler turns them into grid rows. Restore takes the tags of all
 * rows or of the selected rows, restores each, and updates its row icon through progress reports.
 * The _verify and _restore flags must be set before RunWorkerAsync, because DoWork,
 * ProgressChanged and RunWorkerCompleted all branch on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Properties;

namespace Quaberia.UI
{
    public partial class RestoreWorkflowsForm : Form
    {
        #region Constants
        /// <summary>
        /// Status texts passed to ReportProgress as UserState; {0} receives the workflow file name
        /// without extension.
        /// </summary>
        const string VerifyingWorkflowMessage = "Verifying workflow '{0}'...";
        const string VerifiedWorkflowMessage = "Verified workflow.";
        const string VerifyingWorkflowsMessage = "Verifying workflows...";
        const string VerifiedWorkflowsMessage = "Verified workflows.";
        /// <summary>
        /// Menu captions; their order in _workflowContextMenu fixes the item indexes that the
        /// getter enables and disables.
        /// </summary>
        const string RestoreContextMenuItemName = "Restore...";
        const string SetBackupFileContextMenuItemName = "Set backup file";
        const string ViewFileContextMenuItemName = "View file";
        const string ShowInExplorerContextMenuItemName = "Show in explorer";
        #endregion Constants

        #region Attributes
        /// <summary>
        /// Exactly one of _verify and _restore is set by a button click before the worker starts;
        /// both are cleared at the end of RunWorkerCompleted.
        /// </summary>
        bool _verify { get; set; }
        bool _restore { get; set; }
        /// <summary>
        /// True only while restore_Click runs, so that btnRestore_Click queues just the selected
        /// rows.
        /// </summary>
        bool _restoreSelectedRows { get; set; }
        /// <summary>
        /// Set to false when the verify loop throws and to true only after the loop finishes;
        /// RunWorkerCompleted reads it to choose the error message.
        /// </summary>
        bool _successful { get; set; }
        /// <summary>
        /// Outcome flags that ToggleButtons reads to decide which buttons to enable.
        /// </summary>
        bool _restored { get; set; }
        bool _verified { get; set; }
        /// <summary>
        /// Keyed by the full workflow path, with the file text as the value; it is refilled by
        /// RestoreWorkflowsForm_Load.
        /// </summary>
        Dictionary<string, string> _workflows { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Holds the failing workflows after a verify; a restore replaces it with the rows it works
        /// on.
        /// </summary>
        List<RestoreWorkflow> _workflowsToRestore { get; set; } = new List<RestoreWorkflow>();
        /// <summary>
        /// Builds a new menu on each read so that its enabled state matches the current selection.
        /// Index 0 is Restore, 1 is the separator and 2 is Set backup file.
        /// </summary>
        ContextMenu _workflowContextMenu
        {
            get
            {
                ContextMenu contextMenu = new ContextMenu();
                contextMenu.MenuItems.Add(RestoreContextMenuItemName, restore_Click);
                contextMenu.MenuItems.Add("-");
                contextMenu.MenuItems.Add(SetBackupFileContextMenuItemName, setBackupFile_Click);
                contextMenu.MenuItems.Add(ViewFileContextMenuItemName, viewFile_Click);
                contextMenu.MenuItems.Add(ShowInExplorerContextMenuItemName, showInExplorer_Click);

                foreach (DataGridViewRow row in dgvWorkflowsToRestore.SelectedRows)
                {
                    string backupFile = ((RestoreWorkflow)row.Tag).BackupFile;

                    // Set backup file is disabled when any selected row already has a backup on
                    // disk or more than one row is selected. For example, with two rows selected
                    // it is disabled at once because the count is 2.
                    if (File.Exists(backupFile) || dgvWorkflowsToRestore.SelectedRows.Count > 1)
                    { contextMenu.MenuItems[2].Enabled = false; }

                    // Restore is disabled for the whole selection if any selected row lacks its
                    // backup file; the loop stops there since nothing more can change.
                    if (!File.Exists(backupFile))
                    {
                        contextMenu.MenuItems[0].Enabled = false;
                        break;
                    }
                }

                return contextMenu;
            }
        }

        /// <summary>
        /// btnRestore_Click reads the flag while it builds its list and only then starts the
        /// worker, so clearing the flag right after the call does not affect the run.
        /// </summary>
        private void restore_Click(object sender, EventArgs e)
        {
            _restoreSelectedRows = true;
            btnRestore_Click(sender, e);
            _restoreSelectedRows = false;
        }

        /// <summary>
        /// Acts on the first selected row; the menu disables this item when more than one row is
        /// selected.
        /// </summary>
        private void setBackupFile_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dgvWorkflowsToRestore.SelectedRows[0];

            OpenFileDialog ofd = new OpenFileDialog()
            {
                Filter = "Backup Files | *.bak",
                Multiselect = false,
                Title = string.Format("Select a backup file for workflow {0}", row.Cells[1].Value)
            };

            // A cancelled dialog leaves the row unchanged; on OK the old missing-backup tooltip is
            // cleared and the warning icon becomes the info icon.
            if (DialogResult.OK == ofd.ShowDialog())
            {
                ((RestoreWorkflow)row.Tag).BackupFile = ofd.FileName;
                row.Cells[0].ToolTipText = "";
                row.Cells[0].Value = global::Quaberia.UI.Properties.Resources.info;
            }
        }

        private void viewFile_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dgvWorkflowsToRestore.SelectedRows[0];

            // Opens the workflow file itself, not its backup; the path is quoted so that spaces
            // survive.
            Process.Start("notepad.exe", "\"" + ((RestoreWorkflow)row.Tag).WorkflowFile + "\"");
        }

        private void showInExplorer_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dgvWorkflowsToRestore.SelectedRows[0];

            // The /select switch makes Explorer open the containing folder with the file
            // highlighted.
            Process.Start("explorer.exe", "/select, \"" + ((RestoreWorkflow)row.Tag).WorkflowFile + "\"");
        }
        #endregion Attributes

        public RestoreWorkflowsForm()
        {
            InitializeComponent();
        }

        private void RestoreWorkflowsForm_Load(object sender, EventArgs e)
        {
            // More than one process means another instance is running besides this one; the form
            // only warns and carries on.
            if (Process.GetProcessesByName("Quaberia").Length > 1)
            {
                MessageBox.Show(this, "Please make sure all other instances of Quaberia are closed and all schedules are disabled before running this form.", "Quaberia processes", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            string[] xmlFiles = Directory.GetFiles(RunTime.WorkflowDirectory, "*.wkf", SearchOption.AllDirectories);

            // With nothing to verify the form closes, and the return skips filling _workflows.
            if (xmlFiles == null || xmlFiles.Length == 0)
            {
                MessageBox.Show(this, "There are no workflows in " + RunTime.WorkflowDirectory + ".\n\nThe form will now close.", "No workflows", MessageBoxButtons.OK);
                Close();
                return;
            }

            // Cleared because btnVerify_Click runs this handler again to re-read the files, and
            // Add would throw on a path already present.
            _workflows.Clear();
            foreach (string workflowFile in xmlFiles)
            { _workflows.Add(workflowFile, File.ReadAllText(workflowFile)); }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Counts the workflows handled so far, used for the percentage.
            int step = 0;

            if (_verify)
            {
                worker.ReportProgress(0, VerifyingWorkflowsMessage);

                foreach (KeyValuePair<string, string> workflow in _workflows)
                {
                    step += 1;

                    try
                    {
                        // Passes the bar's current value so that only the status text changes
                        // before the load.
                        worker.ReportProgress(progressBar.Value, string.Format(VerifyingWorkflowMessage, Path.GetFileNameWithoutExtension(workflow.Key)));

                        WorkflowLoadResult result = RunTime.LoadWorkflow(workflow.Key, new NullLog());

                        // Only failures that carry an XmlException are queued; a failed load
                        // without one is not listed.
                        if (!result.Success && result.XmlException != null)
                        {
                            RestoreWorkflow newRestoreWorkflow = new RestoreWorkflow()
                            {
                                WorkflowFile = workflow.Key,
                                BackupFile = RestoreWorkflowHelper.GetBackupFileFromWorkflowFile(workflow.Key)
                            };

                            // A missing backup is recorded as the entry's Error, but the entry is
                            // still queued, so it appears in the grid with a warning icon and this
                            // tooltip.
                            if (!File.Exists(newRestoreWorkflow.BackupFile))
                            {
                                newRestoreWorkflow.Error = "The backup file does not exist.";
                            }
                            _workflowsToRestore.Add(newRestoreWorkflow);
                        }
                    }
                    catch (Exception ex)
                    {
                        _successful = false;
                        throw ex;
                    }
                    finally
                    {
                        // Runs even when the load throws. For example, after the 3rd of 4
                        // workflows it reports (3/4)*100 = 75.
                        worker.ReportProgress((int)((float)step / (float)_workflows.Count * 100), VerifiedWorkflowMessage);
                    }
                }

                worker.ReportProgress((int)((float)step / (float)_workflows.Count * 100), VerifiedWorkflowsMessage);
                _successful = true;
            }
            else if (_restore)
            {
                // Each workflow is reported twice: first with IsRestoring set, which shows the
                // play icon, then after the restore, which shows success or error.
                foreach (RestoreWorkflow restoreWorkflow in _workflowsToRestore)
                {
                    step += 1;
                    restoreWorkflow.IsRestoring = true;
                    worker.ReportProgress(0, restoreWorkflow);

                    RestoreWorkflowHelper.RestoreWorkflow(restoreWorkflow);

                    restoreWorkflow.IsRestoring = false;
                    // Points the matching row's Tag at this entry, matched by full workflow path.
                    foreach (DataGridViewRow row in dgvWorkflowsToRestore.Rows)
                    {
                        if (((RestoreWorkflow)row.Tag).WorkflowFile == restoreWorkflow.WorkflowFile)
                        {
                            row.Tag = restoreWorkflow;
                            break;
                        }
                    }

                    worker.ReportProgress(0, restoreWorkflow);
                }
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // During a verify the progress drives the bar and status label. During a restore the
            // percentage is ignored, and UserState carries the RestoreWorkflow whose row must
            // change.
            if (_verify)
            {
                progressBar.Value = e.ProgressPercentage;
                lblStatus.Text = $"{e.UserState}";
            }
            else if (e.UserState is RestoreWorkflow restoreWorkflow)
            {
                DataGridViewRow row = new DataGridViewRow();
                // Finds the row by comparing WorkflowFile paths, the same key used throughout the
                // form.
                foreach (DataGridViewRow r in dgvWorkflowsToRestore.Rows)
                {
                    if (((RestoreWorkflow)r.Tag).WorkflowFile == restoreWorkflow.WorkflowFile)
                    {
                        row = r;
                        break;
                    }
                }

                if (restoreWorkflow.IsRestoring)
                {
                    row.Cells[0].Value = global::Quaberia.Core.Properties.Resources.play;
                }
                else
                {
                    row.Cells[0].Value = restoreWorkflow.IsSuccessful
                       ? global::Quaberia.Core.Properties.Resources.success
                       : global::Quaberia.Core.Properties.Resources.error;
                    if (!restoreWorkflow.IsSuccessful)
                    { row.Cells[0].ToolTipText = restoreWorkflow.Error; }
                }

            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_verify)
            {
                // _successful is false only when the verify loop threw, and e.Error then holds
                // that exception.
                if (!_successful)
                {
                    _verified = false;
                    _restored = false;
                    MessageBox.Show(this, "The were as a problem verifying the workflows:\n\n" + e.Error.Message, "Verifying error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!_workflowsToRestore.Any())
                {
                    _verified = true;
                    _restored = false;
                    MessageBox.Show(this, "The workflows have been successfully verified. There are no errors in your workflows.", "Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
                else
                {
                    _verified = true;
                    _restored = false;
                    foreach (RestoreWorkflow restoreWorkflow in _workflowsToRestore)
                    {
                        DataGridViewRow row = new DataGridViewRow()
                        {
                            Tag = restoreWorkflow
                        };
                        // The tooltip is set only when an error was recorded; the icon is info
                        // when the backup exists and warning otherwise.
                        DataGridViewImageCell img = new DataGridViewImageCell()
                        {
                            ToolTipText = !string.IsNullOrEmpty(restoreWorkflow.Error) ? restoreWorkflow.Error : null,
                            Value = File.Exists(restoreWorkflow.BackupFile) ? global::Quaberia.UI.Properties.Resources.info : global::Quaberia.UI.Properties.Resources.warning
                        };
                        DataGridViewTextBoxCell textBox = new DataGridViewTextBoxCell()
                        {
                            Value = Path.GetFileNameWithoutExtension(restoreWorkflow.WorkflowFileNameWithoutExtension) ?? ""
                        };

                        row.Cells.Add(img);
                        row.Cells.Add(textBox);
                        dgvWorkflowsToRestore.Rows.Add(row);
                    }
                }
            }
            else if (_restore)
            {
                // Failed restores get the error icon and their Error as the tooltip.
                _verified = false;
                _restored = true;
                foreach (RestoreWorkflow restoreWorkflow in _workflowsToRestore)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    foreach (DataGridViewRow r in dgvWorkflowsToRestore.Rows)
                    {
                        if (((RestoreWorkflow)r.Tag).WorkflowFile == restoreWorkflow.WorkflowFile)
                        {
                            row = r;
                            break;
                        }
                    }
                    if (!restoreWorkflow.IsSuccessful)
                    {
                        row.Cells[0].Value = global::Quaberia.Core.Properties.Resources.error;
                        row.Cells[0].ToolTipText = restoreWorkflow.Error;
                    }
                }

                // _restored stays true only if no row has a tooltip. A row still marked from
                // verify with a missing backup also counts, and it keeps Restore enabled.
                foreach (DataGridViewRow row in dgvWorkflowsToRestore.Rows)
                {
                    if (!string.IsNullOrEmpty(row.Cells[0].ToolTipText))
                    {
                        _restored = false;
                        break;
                    }
                }
            }

            // Restores the UI that the click handler disabled and clears both mode flags, so the
            // next click starts from a known state.
            Cursor = Cursors.Default;
            btnClose.Enabled = dgvWorkflowsToRestore.Enabled = true;
            ToggleButtons();
            _verify = false;
            _restore = false;
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            // Starts a fresh list and re-reads the files from disk before the run, so edits made
            // since the form opened are picked up.
            _workflowsToRestore = new List<RestoreWorkflow>();
            RestoreWorkflowsForm_Load(sender, e);
            _verify = true;
            _restore = false;
            btnVerify.Enabled = false;
            btnRestore.Enabled = false;
            btnClose.Enabled = false;
            progressBar.Enabled = true;
            lblStatus.Visible = lblStatus.Enabled = true;
            dgvWorkflowsToRestore.Rows.Clear();
            Cursor = Cursors.WaitCursor;

            // The buttons are already disabled, but the IsBusy check also keeps a second
            // RunWorkerAsync from throwing while a run is active.
            if (!worker.IsBusy)
            { worker.RunWorkerAsync(); }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from the row tags, which are the entries created by verify,
            // including any backup path set from the menu.
            _workflowsToRestore = new List<RestoreWorkflow>();
            _verify = false;
            _restore = true;
            btnVerify.Enabled = false;
            btnRestore.Enabled = false;
            btnClose.Enabled = false;
            progressBar.Enabled = false;
            lblStatus.Visible = lblStatus.Enabled = false;
            Cursor = Cursors.WaitCursor;

            // Each queued row shows the pending icon until the worker reports on it.
            if (_restoreSelectedRows)
            {
                foreach (DataGridViewRow dgvRow in dgvWorkflowsToRestore.SelectedRows)
                {
                    _workflowsToRestore.Add((RestoreWorkflow)dgvRow.Tag);
                    dgvRow.Cells[0].Value = global::Quaberia.Core.Properties.Resources.pending;
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in dgvWorkflowsToRestore.Rows)
                {
                    _workflowsToRestore.Add((RestoreWorkflow)dgvRow.Tag);
                    dgvRow.Cells[0].Value = global::Quaberia.Core.Properties.Resources.pending;
                }
            }

            if (!worker.IsBusy)
            { worker.RunWorkerAsync(); }
        }

        private void dgvWorkflowsToRestore_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // HitTest returns a negative row index for headers and empty space, which are
                // ignored.
                int rowIndex = dgvWorkflowsToRestore.HitTest(e.X, e.Y).RowIndex;

                if (rowIndex >= 0)
                {
                    // Marks the clicked row as selected before the menu is built, since the getter
                    // reads SelectedRows.
                    dgvWorkflowsToRestore.Rows[rowIndex].Selected = true;
                    _workflowContextMenu.Show(dgvWorkflowsToRestore, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Verify stays disabled after a completed verify until a restore runs. Restore stays
        /// enabled unless the last restore left every row without a tooltip.
        /// </summary>
        private void ToggleButtons()
        {
            btnVerify.Enabled = !_verified;
            btnRestore.Enabled = !_restored;
        }
    }
}
