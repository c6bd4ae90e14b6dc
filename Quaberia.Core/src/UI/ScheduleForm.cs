/*
 * Lets the user choose whether a workflow runs only on demand or on a Windows Task Scheduler
 * schedule, and keeps one scheduled task, found at a path derived from the workflow path, in step
 * with that choice. The constructor looks the task up, and Load then either stops because the
 * license check fails or sets the radio buttons from whether a task exists. Turning on the
 * schedule with no task registers a default task at once and flags it as added, so cancelling or
 * closing without OK deletes it again. Edits from the edit dialog or the enable checkbox only
 * change the in-memory definition and set the edited flag; OK writes them back, asking for a
 * password when the logon type needs one, or deletes the task when on-demand is chosen.
 * RefreshTaskInfo redraws the read-only fields after each change.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.UI
{
    using Task = Microsoft.Win32.TaskScheduler.Task;

    public partial class ScheduleForm : Form
    {
        string _workflowPath;
        /// <summary>
        /// Task Scheduler path for this workflow's task, computed once in the constructor and used
        /// both to look the task up and to create it.
        /// </summary>
        string _scheduledTaskPath;
        /// <summary>
        /// Null while no task exists at that path; set when the default task is added or the edit
        /// dialog returns OK.
        /// </summary>
        Task _scheduledTask;
        TaskService _taskService;
        /// <summary>
        /// True only after this form registered a new task, so the cancel paths know to delete it.
        /// </summary>
        bool _taskAdded;
        /// <summary>
        /// Set by any change to the definition; OK writes back only when this is true, so an
        /// untouched existing task is not registered again.
        /// </summary>
        bool _taskEdited;

        public ScheduleForm(string workflowPath)
        {
            _taskService = new TaskService();
            _workflowPath = workflowPath;
            _scheduledTaskPath = ScheduleHelper.GetSchedulePath(workflowPath);
            // The lookup runs before InitializeComponent, so Load already knows whether a task
            // exists when it picks a radio button.
            _scheduledTask = _taskService.GetTask(_scheduledTaskPath);

            InitializeComponent();
        }

        ~ScheduleForm()
        {
            _taskService.Dispose();
            _scheduledTaskPath = null;
        }

        private void ScheduleForm_Load(object sender, EventArgs e)
        {
            if (!RunTime.LicensedForNonUiMode)
            {
                MessageBox.Show(this, "You cannot run workflows on a schedule when using a trial or NFR license key. Please purchase a Quaberia license to enable scheduling.", "Schedule", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // Checking rbRecurring fires rbRecurring_CheckedChanged, which enables the schedule
            // controls but adds nothing because a task already exists.
            if (_scheduledTask != null)
            {
                rbRecurring.Checked = true;
                RefreshTaskInfo();
                return;
            }
            else
            {
                // rbNever is already checked by the designer, so no handler fires and the schedule
                // controls stay disabled.
                rbNever.Checked = true;
                return;
            }
        }

        private void rbRecurring_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs both when rbRecurring becomes checked and when it is cleared, so
            // every schedule control follows its state.
            btnChange.Enabled = chkEnabled.Enabled = rbRecurring.Checked;
            lblTriggers.Enabled = txtTriggers.Enabled = rbRecurring.Checked;
            lblNextRunTime.Enabled = txtNextRunTime.Enabled = rbRecurring.Checked;
            lblLastRunTime.Enabled = txtLastRunTime.Enabled = rbRecurring.Checked;
            lblLastResult.Enabled = txtLastResult.Enabled = rbRecurring.Checked;

            // Set a default time trigger if user just turned the selection on
            if (rbRecurring.Checked && _scheduledTask == null)
            {
                // A task that already exists, loaded or added earlier, is kept, so switching back
                // and forth adds at most one.
                try
                {
                    // Add the task at a default interval of 15 minutes (can be changed).
                    TimeTrigger tt = new TimeTrigger();
                    // Starting at today's midnight puts the 15-minute repetition on the quarter
                    // hours.
                    tt.StartBoundary = DateTime.Now.Date;
                    tt.Repetition.Interval = TimeSpan.FromMinutes(15);
                    tt.Repetition.Duration = TimeSpan.Zero;
                    tt.Enabled = true;

                    ExecAction act = ScheduleHelper.GetStartWorkflowAction(_workflowPath);

                    // AddTask registers the task right away, before OK, which is why _taskAdded is
                    // set and the cancel paths delete it.
                    _scheduledTask = _taskService.AddTask(_scheduledTaskPath, tt, act, null, null, TaskLogonType.InteractiveToken, null);

                    // These settings change only the in-memory definition; setting _taskEdited
                    // makes OK register it again so they reach the scheduler.
                    _scheduledTask.Definition.RegistrationInfo.Author = WindowsIdentity.GetCurrent().Name;
                    _scheduledTask.Definition.RegistrationInfo.Date = DateTime.Now;
                    // Password logon sends OK down the branch that asks for the account password.
                    _scheduledTask.Definition.Principal.LogonType = TaskLogonType.Password;
                    _scheduledTask.Definition.Principal.RunLevel = TaskRunLevel.Highest;
                    _scheduledTask.Definition.Settings.DisallowStartIfOnBatteries = false;
                    _scheduledTask.Definition.Settings.Compatibility = GetHighestSupportedVersion(_scheduledTask.Definition);
                    _scheduledTask.Definition.Settings.Priority = ProcessPriorityClass.Normal;

                    _taskAdded = true;
                    _taskEdited = true;
                }
                catch (Exception ex)
                {
                    // If adding failed, _scheduledTask can stay null; the refresh below then
                    // blanks the fields.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                RefreshTaskInfo();
            }
        }

        // Horrible hack because the TaskService.HighestSupportedVersion does not map to a TaskCompatibility value.
        TaskCompatibility GetHighestSupportedVersion(TaskDefinition task)
        {
            // Maps the library's version to a compatibility level: 1.5 or 1.6 give V2_3, 1.4 gives
            // V2_2, 1.3 gives V2_1, 1.2 gives V2, 1.0 or 1.1 give V1.
            Version highest = _taskService.HighestSupportedVersion;
            TaskCompatibility compatibility;

            if (highest == new Version(1, 5) || highest == new Version(1, 6))
            {
                compatibility = TaskCompatibility.V2_3;
            }
            else if (highest == new Version(1, 4))
            {
                compatibility = TaskCompatibility.V2_2;
            }
            else if (highest == new Version(1, 3))
            {
                compatibility = TaskCompatibility.V2_1;
            }
            else if (highest == new Version(1, 2))
            {
                compatibility = TaskCompatibility.V2;
            }
            else if (highest == new Version(1, 0) || highest == new Version(1, 1))
            {
                compatibility = TaskCompatibility.V1;
            }
            else
            {
                // Any other version, e.g. 1.7, falls back to the lowest level the definition
                // itself needs.
                compatibility = task.LowestSupportedVersion;
            }

            return compatibility;
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            if (_scheduledTask != null)
            {
                // Only OK in the dialog adopts its Task and marks the form edited; cancelling it
                // leaves the form's state as it was.
                using (TaskEditDialog tDlg = new TaskEditDialog(_scheduledTask, true, false))
                {
                    if (tDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        _scheduledTask = tDlg.Task;
                        _taskEdited = true;

                        RefreshTaskInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Flips the definition's Enabled setting; like the checkbox, it only marks the task edited
        /// for OK to save.
        /// </summary>
        private void btnToggleEnabled_Click(object sender, EventArgs e)
        {
            if (_scheduledTask != null)
            {
                _scheduledTask.Definition.Settings.Enabled = !_scheduledTask.Definition.Settings.Enabled;
                _taskEdited = true;
                RefreshTaskInfo();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // On-demand wins: any existing or newly added task is deleted, with false so a
                // task that is already gone raises no error.
                if (rbNever.Checked)
                {
                    if (_scheduledTask != null)
                    {
                        _scheduledTask.Folder.DeleteTask(_scheduledTask.Name, false);
                    }
                }
                else if (rbRecurring.Checked && _taskEdited)
                {
                    // Save the task without the user's password.
                    if (_scheduledTask.Definition.Principal.LogonType != TaskLogonType.InteractiveTokenOrPassword && _scheduledTask.Definition.Principal.LogonType != TaskLogonType.Password)
                    {
                        // These logon types need no password, so the changed definition is written
                        // back to the existing registration.
                        _scheduledTask.RegisterChanges();
                    }
                    else
                    {
                        // The principal's text is the account shown in the credentials dialog and
                        // passed to the new registration.
                        string userName = _scheduledTask.Definition.Principal.ToString();
                        string password = null;
                        TaskFolder folder = _scheduledTask.Folder;
                        // Prompt for password if needed
                        if (_scheduledTask.Definition.Principal.LogonType == TaskLogonType.InteractiveTokenOrPassword || _scheduledTask.Definition.Principal.LogonType == TaskLogonType.Password)
                        {
                            password = InvokeCredentialDialog(userName, this);
                            if (password == null)
                            {
                                MessageBox.Show("A valid password must be entered to create the schedule.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // Returning here leaves the form open with _taskEdited still true,
                                // so the user can press OK again.
                                return;
                            }
                        }

                        // Save the task with a new user and password.
                        folder.RegisterTaskDefinition(_scheduledTask.Name, _scheduledTask.Definition, TaskCreation.CreateOrUpdate, userName, password, _scheduledTask.Definition.Principal.LogonType, null);
                        _taskEdited = false;
                    }
                }

                // DialogResult is set before Close so OnFormClosing sees OK and keeps a newly
                // added task.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (UnauthorizedAccessException)
            {
                // Both handlers leave the form open, so a failed save can be retried or cancelled.
                MessageBox.Show("Access was denied, you may need to run Quaberia as an administator to create the scheduled task.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return;
        }

        private string InvokeCredentialDialog(string userName, IWin32Window owner)
        {
            using (CredentialsDialog dlg = new CredentialsDialog("Task Scheduler", "Enter the user account information for running this scheduled task.", userName))
            {
                // Cancelling the dialog makes this return null, which btnOk_Click reports as a
                // missing password.
                dlg.ValidatePassword = true;

                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    return dlg.Password;
                }
            }

            return null;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // If users wants to cancel, we need to undo any tasks that were added
            if (_taskAdded)
            {
                // The button's DialogResult is Cancel, so OnFormClosing runs next and deletes
                // again with false, raising no error for a task already gone.
                _scheduledTask.Folder.DeleteTask(_scheduledTask.Name, false);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing without OK, for example with the title-bar close box, also undoes an added task.
            if (DialogResult != DialogResult.OK && _taskAdded && _scheduledTask != null)
            {
                _scheduledTask.Folder.DeleteTask(_scheduledTask.Name, false);
            }

            base.OnFormClosing(e);
        }

        void RefreshTaskInfo()
        {
            // Reached when no task exists or adding one failed; clearing the checkbox fires its
            // handler, which does nothing while the task is null.
            if (_scheduledTask == null)
            {
                chkEnabled.Checked = false;
                txtTriggers.Text = string.Empty;
                txtNextRunTime.Text = string.Empty;
                txtLastRunTime.Text = string.Empty;
                txtLastResult.Text = string.Empty;
            }
            else
            {
                bool enabled = _scheduledTask.Definition.Settings.Enabled;
                // Setting Checked fires chkEnabled_CheckedChanged, but the value already matches
                // the definition, so nothing is marked edited.
                chkEnabled.Checked = enabled;
                txtTriggers.Text = _scheduledTask.Definition.Triggers.ToString();
                // A disabled task shows Never even if the scheduler reports a next run time;
                // DateTime.MinValue is treated as no run.
                txtNextRunTime.Text = (_scheduledTask.NextRunTime != DateTime.MinValue && enabled == true) ? _scheduledTask.NextRunTime.ToString() : "Never";
                txtLastRunTime.Text = (_scheduledTask.LastRunTime != DateTime.MinValue) ? _scheduledTask.LastRunTime.ToString() : "Never";
                // With no last run the result is empty; result 0 reads as success and any other
                // code, e.g. 1, shows as Error (1).
                txtLastResult.Text = (_scheduledTask.LastRunTime == DateTime.MinValue) ? string.Empty : (_scheduledTask.LastTaskResult == 0) ? "Schedule ran successfully" : string.Format("Error ({0})", _scheduledTask.LastTaskResult);
            }
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The inequality check stops the loop through RefreshTaskInfo, which sets Checked
            // again, and keeps updates made by code from marking the task edited.
            if (_scheduledTask != null && _scheduledTask.Definition.Settings.Enabled != chkEnabled.Checked)
            {
                _scheduledTask.Definition.Settings.Enabled = chkEnabled.Checked;
                _taskEdited = true;
                RefreshTaskInfo();
            }
        }

        private void ScheduleForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the scheduling help page in the system's default handler for the address.
            Process.Start("https://docs.vendor.example/workflow/documentation/" + "71-scheduling-a-workflow");
        }
    }
}
