// Stand-in for Microsoft.Win32.TaskSchedulerEditor (the Task Scheduler editing dialogs), which no
// registry serves: a property grid over the task's definition, and a user name and password prompt.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>Buttons and layout shared by the two dialogs.</summary>
    public class TaskDialogBase : Form
    {
        internal TaskDialogBase(string caption, Size size)
        {
            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = size;
            Text = caption;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>
    /// Edits a scheduled task's definition (settings, triggers, actions, principal) in a property
    /// grid; with registerOnAccept, OK registers the changes with the scheduler.
    /// </summary>
    public class TaskEditDialog : TaskDialogBase
    {
        private readonly bool _registerOnAccept;

        public TaskEditDialog(Task task, bool editable, bool registerOnAccept)
            : base("Task Properties - " + task.Name, new Size(500, 550))
        {
            Task = task;
            _registerOnAccept = registerOnAccept;
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = task.Definition, Enabled = editable };
            Controls.Add(grid);
            grid.BringToFront();
        }

        public Task Task { get; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _registerOnAccept)
            {
                Task.RegisterChanges();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// Asks for the account a task runs as. With ValidatePassword, OK is refused while the
    /// password is empty.
    /// </summary>
    public class CredentialsDialog : TaskDialogBase
    {
        private readonly TextBox _txtUserName;
        private readonly TextBox _txtPassword;

        public CredentialsDialog(string caption, string message, string userName)
            : base(caption, new Size(380, 170))
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var lblMessage = new Label { Text = message, AutoSize = true, MaximumSize = new Size(340, 0) };
            layout.Controls.Add(lblMessage, 0, 0);
            layout.SetColumnSpan(lblMessage, 2);
            _txtUserName = new TextBox { Text = userName, Dock = DockStyle.Fill };
            _txtPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { Text = "User name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_txtUserName, 1, 1);
            layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(_txtPassword, 1, 2);
            Controls.Add(layout);
            layout.BringToFront();
            ActiveControl = _txtPassword;
        }

        public bool ValidatePassword { get; set; }

        public string Password => _txtPassword.Text;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && ValidatePassword && Password.Length == 0)
            {
                MessageBox.Show(this, "Please enter the password.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }
}
