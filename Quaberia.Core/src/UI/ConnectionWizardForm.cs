/*
 * A two-stage dialog for creating or editing a connection and its settings. Each constructor
 * records whether the connection is new and which type, if any, is fixed, then runs Initialize.
 * Initialize checks access, fills the type list and sets the name and default flag. On stage one,
 * Next validates the name, creates or reuses the connection and loads an editor control for its
 * type into the second panel. On stage two, Finish tests the connection before closing with OK.
 * The wizard's state lives in _connection, _editor, _types, stageOne and modified; afterwards the
 * caller reads the result through Connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.UI;

/// <summary>
/// Two-step dialog: stage one takes name, type and default flag, and stage two hosts the type's
/// editor. In view-only mode the editor panel and Finish are disabled.
/// </summary>
public class ConnectionWizardForm : Form
{
    /// <summary>
    /// Null for a new connection until the first Next. CreateConnectionInstance replaces it
    /// whenever the selected type differs from its runtime type.
    /// </summary>
    private Connection _connection;
    /// <summary>
    /// Null until LoadEditor runs, and reset to null when the type changes, so stage two always
    /// hosts an editor for _connection's type.
    /// </summary>
    private IConnectionEditor _editor;
    /// <summary>
    /// Maps each combo display name to its type. Lookups use SelectedItem.ToString(), so the keys
    /// must equal the combo's items.
    /// </summary>
    private Dictionary<string, Type> _types;
    /// <summary>
    /// Flipped by Next and Back. SetHeader and the help button branch on it.
    /// </summary>
    private bool stageOne = true;
    private readonly bool _isNewConnection;
    private ConnectionService _connectionService;
    private bool _viewOnlyMode;
    private string stageOneTitle;
    /// <summary>
    /// Set by the name, flag and type change handlers. Only btnCancel_Click reads it, to decide
    /// whether to confirm.
    /// </summary>
    private bool modified;
    private IContainer components;
    private Label label1;
    private TextBox txtName;
    private Label label2;
    private ComboBox cmbType;
    private Button btnNext;
    private Button btnBack;
    private Panel firstPanel;
    private Panel secondPanel;
    private Button btnCancel;
    private Panel headerPanel;
    private Label lblMessage;
    private Label lblTitle;
    private PictureBox imgLogo;
    private CheckBox chkDefault;

    /// <summary>
    /// Once an editor is loaded, the editor's connection is returned rather than the field, so
    /// edits made in the editor are included.
    /// </summary>
    public Connection Connection
    {
        get
        {
            if (this._editor == null)
                return this._connection;
            // This getter is the one TestConnection wraps in try/catch before testing.
            return this._editor.Connection;
        }
    }

    public ConnectionWizardForm(ConnectionService connectionService)
    {
        this._connectionService = connectionService;
        this._isNewConnection = true;
        this.Initialize(null, null);
    }

    /// <summary>
    /// An abstract connectionType offers its derived types in the combo instead of one fixed type.
    /// </summary>
    public ConnectionWizardForm(ConnectionService connectionService, Type connectionType)
    {
        this._connectionService = connectionService;
        this._isNewConnection = true;
        this.Initialize(null, connectionType);
    }

    public ConnectionWizardForm(ConnectionService connectionService, Connection connection)
    {
        this._connectionService = connectionService;
        this._isNewConnection = false;
        // A runtime type is never abstract, so this always takes the fixed-type branch and the
        // combo is disabled.
        this.Initialize(connection, connection.GetType());
    }

    private void Initialize(Connection connection, Type connectionType)
    {
        RunTime.AssertUserAccess("Connections", AccessLevel.View, "open the connection wizard");
        this.InitializeComponent();
        // In the no-type branch, PopulateTypeSelector replaces this with the cache's dictionary.
        // Otherwise it fills this one.
        this._types = new Dictionary<string, Type>();
        this._connection = connection;
        // Anything short of Manage access, including View, opens the dialog read-only.
        this._viewOnlyMode = RunTime.UserManager.AreaAccess("Connections") != AccessLevel.Manage;
        this.firstPanel.Visible = true;
        this.secondPanel.Visible = false;
        // Must run before SetConnectionDefaults, which reads the selected type. Selecting an item
        // also fires SelectedIndexChanged, which overwrites the name and default flag.
        this.PopulateTypeSelector(connectionType);
        if (this._isNewConnection)
        {
            this.SetConnectionDefaults();
            this.stageOneTitle = "New Connection";
        }
        else
        {
            // Restores the stored values that the selection event in PopulateTypeSelector just
            // replaced with defaults.
            this.txtName.Text = connection.Title;
            this.chkDefault.Checked = connection.IsDefault;
            this.stageOneTitle = "Edit Connection";
        }
        // In view-only mode, name and flag are locked along with the type combo.
        this.txtName.Enabled = !this._viewOnlyMode;
        this.chkDefault.Enabled = !this._viewOnlyMode;
        // Reset last, because the population and default steps above raise change events that set
        // it.
        this.modified = false;
        this.SetHeader();
    }

    /// <summary>
    /// No type lists every known type sorted by name. A concrete type is fixed. An abstract type
    /// lists its derived types. Display names are dictionary keys, so two types sharing a name make
    /// Add throw.
    /// </summary>
    private void PopulateTypeSelector(Type connectionType)
    {
        if (connectionType == null)
        {
            this._types = ConnectionTypeCache.Instance.GetConnectionTypes(false);
            // An empty list throws here, so FirstOrDefault below always finds a key.
            if (this._types.Count == 0)
                throw new Exception("No valid connection types were found.");
            foreach (string str in this._types.Keys.OrderBy(key => key))
                this.cmbType.Items.Add(str);
            // The list is sorted, so the alphabetically first type starts selected.
            this.cmbType.SelectedItem = this._types.Keys.OrderBy(key => key).FirstOrDefault();
        }
        else if (!connectionType.IsAbstract)
        {
            string connectionTypeName = ConnectionHelper.GetConnectionTypeName(connectionType);
            this._types.Add(connectionTypeName, connectionType);
            this.cmbType.Items.Add(connectionTypeName);
            this.cmbType.SelectedItem = connectionTypeName;
            // Only one choice exists, so the combo is locked.
            this.cmbType.Enabled = false;
        }
        else
        {
            IEnumerable<Type> derivedConnectionTypes = ConnectionTypeCache.Instance.GetDerivedConnectionTypes(connectionType);
            // Count() enumerates the sequence once, and the loop below enumerates it again.
            if (derivedConnectionTypes.Count() <= 0)
                throw new Exception(string.Format("No connection types were found which derive from {0}.", connectionType.Name));
            foreach (Type type in derivedConnectionTypes)
            {
                string connectionTypeName = ConnectionHelper.GetConnectionTypeName(type);
                this._types.Add(connectionTypeName, type);
                this.cmbType.Items.Add(connectionTypeName);
            }
            // Picks the first derived type in the cache's order, which is not sorted.
            this.cmbType.SelectedIndex = 0;
            if (this.cmbType.Items.Count == 1)
                this.cmbType.Enabled = false;
        }
        // View-only mode disables the combo whichever branch ran.
        if (!this._viewOnlyMode)
            return;
        this.cmbType.Enabled = false;
    }

    private void SetHeader()
    {
        // Stage two needs both _connection and _editor, which only btnNext_Click sets.
        if (this.stageOne)
        {
            this.lblTitle.Text = this.stageOneTitle;
            this.lblMessage.Text = "Please enter a name for the connection";
            // After a new connection goes Next and then Back, _connection is set and the message
            // drops the type hint.
            if (this._connection == null)
                this.lblMessage.Text += " and select a type";
            // Clears any logo left by stage two.
            this.imgLogo.Image = null;
        }
        else
        {
            this.lblTitle.Text = ConnectionHelper.GetConnectionTypeName(this._connection.GetType());
            this.lblMessage.Text = this._editor.Message;
            this.imgLogo.Image = this._editor.Logo;
            // Leaves room for the logo. For example, a width of 560 with the 138-wide logo caps
            // the message at 402 pixels wide and 26 high.
            if (this.imgLogo.Image == null)
                this.lblMessage.MaximumSize = new Size(this.Width - 20, 26);
            else
                this.lblMessage.MaximumSize = new Size(this.Width - this.imgLogo.Width - 20, 26);
        }
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
        if (this.stageOne)
        {
            if (!this.CheckConnectionName())
                return;
            // A new instance is built only when none exists or the type changed. Otherwise the
            // loaded editor and its settings survive Back and Next.
            if (this._connection == null || this._connection.GetType() != this._types[this.cmbType.SelectedItem.ToString()])
                this.CreateConnectionInstance();
            // Copied on every pass, because the name or flag may change after going Back.
            this._connection.Title = this.txtName.Text;
            this._connection.IsDefault = this.chkDefault.Checked;
            // The editor is null on the first pass, or after CreateConnectionInstance dropped it
            // because the type changed.
            if (this._editor == null)
                this.LoadEditor(this._connection.GetType());
            this.firstPanel.Visible = false;
            // In view-only mode the editor is shown but disabled. Finish is disabled too, so only
            // Back and Cancel remain.
            this.secondPanel.Enabled = !this._viewOnlyMode;
            this.secondPanel.Visible = true;
            this.btnBack.Enabled = true;
            this.btnNext.Text = "Finish";
            this.btnNext.Enabled = !this._viewOnlyMode;
            this.stageOne = false;
            this.SetHeader();
        }
        else
        {
            // Finish closes with OK only if the test passes or the user chooses to keep a failed
            // connection.
            if (!this.TestConnection())
                return;
            // Closing with OK lets the caller read Connection, which returns the editor's
            // connection.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
        // Back is disabled on stage one, so this guard only protects direct calls.
        if (this.stageOne)
            return;
        this.firstPanel.Visible = true;
        this.secondPanel.Visible = false;
        this.btnBack.Enabled = false;
        this.btnNext.Text = "Next >";
        // Re-enabled even in view-only mode, because Next on stage one only navigates.
        this.btnNext.Enabled = true;
        this.stageOne = true;
        this.SetHeader();
    }

    private bool CheckConnectionName()
    {
        bool isValid = false;
        // A name of only spaces is not empty and goes on to the uniqueness check.
        if (string.IsNullOrEmpty(this.txtName.Text))
        {
            MessageBox.Show(this, "You must provide a name for the connection.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else if (this._connection != null && this._connection.Title == this.txtName.Text)
        {
            isValid = true;
        }
        else if (this._connectionService.ConnectionNameExists(this.txtName.Text))
        {
            MessageBox.Show(this, string.Format("A connection already exists with the name '{0}'.", this.txtName.Text), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
            isValid = true;
        }
        return isValid;
    }

    private void CreateConnectionInstance()
    {
        Type type = this._types[this.cmbType.SelectedItem.ToString()];
        // The new instance starts without the typed name or flag. btnNext_Click copies them right
        // after this call.
        this._connection = ConnectionHelper.CreateInstance(type);
        // Dropping the editor and its control makes btnNext_Click load an editor for the new type.
        this._editor = null;
        // Removes the old editor control from the panel.
        this.secondPanel.Controls.Clear();
    }

    private void LoadEditor(Type connectionType)
    {
        UserControl userControl = null;
        // Only the first matching attribute is used, and it may be inherited from a base type. A
        // missing or unusable editor type falls back to the default editor.
        object[] customAttributes = connectionType.GetCustomAttributes(typeof (ConnectionEditorAttribute), true);
        if (customAttributes.Length != 0)
        {
            ConnectionEditorAttribute connectionEditorAttribute = (ConnectionEditorAttribute) customAttributes[0];
            Type type = connectionEditorAttribute.Type;
            // The attribute's type must be a concrete class that is both a UserControl and an
            // IConnectionEditor.
            if (type.IsClass && !type.IsAbstract && (typeof (UserControl).IsAssignableFrom(type) && typeof (IConnectionEditor).IsAssignableFrom(type)))
                userControl = (UserControl) Activator.CreateInstance(type, connectionEditorAttribute.Args);
        }
        if (userControl == null)
            userControl = new DefaultConnectionEditor();
        userControl.Dock = DockStyle.Fill;
        this.secondPanel.Controls.Add(userControl);
        this._editor = userControl as IConnectionEditor;
        // The editor is handed the connection after being docked into the panel.
        this._editor.Connection = this._connection;
    }

    private bool TestConnection()
    {
        string errorMsg = string.Empty;
        bool passed = false;
        Connection connection;
        try
        {
            // Reading the editor's connection may throw on invalid input. The message is shown and
            // the wizard stays on stage two.
            connection = this._editor.Connection;
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            // Tests the editor's connection, which may differ from _connection.
            passed = connection.TestConnection(out errorMsg);
        }
        catch (Exception ex)
        {
            // An exception with an empty message leaves errorMsg empty, which FormatErrorMessage
            // replaces with generic text.
            if (!string.IsNullOrEmpty(ex.Message))
                errorMsg = string.Format("The following error occured when checking the connection:{0}{1}", Environment.NewLine, ex.Message);
        }
        finally
        {
            // Restores the cursor whether the test returned or threw.
            Cursor.Current = Cursors.Arrow;
        }
        if (passed)
            return true;
        // Yes keeps the failing connection and lets Finish close. No returns false and stays on
        // stage two.
        return MessageBox.Show(this, this.FormatErrorMessage(errorMsg), "Connection Failed", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
    }

    private string FormatErrorMessage(string errorMsg)
    {
        if (string.IsNullOrEmpty(errorMsg))
            errorMsg = "An error occured when checking the connection.";
        // Trailing whitespace is trimmed before the newline check. "Refused" followed by a newline
        // becomes "Refused", which counts as one line and yields "Refused. Do you want to
        // proceed?".
        string message = errorMsg.TrimEnd();
        string result;
        // For example, "Timeout " becomes "Timeout. Do you want to proceed?". Multi-line text
        // instead gets the question on its own line.
        if (!message.Contains(Environment.NewLine))
        {
            if (!message.EndsWith("."))
                message += ".";
            result = message + " ";
        }
        else
            result = message + Environment.NewLine;
        return result + "Do you want to proceed?";
    }

    private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Every type change replaces the typed name and default flag with that type's defaults.
        this.SetConnectionDefaults();
        this.modified = true;
    }

    private void SetConnectionDefaults()
    {
        // Needs a selected item, which PopulateTypeSelector always sets before this runs.
        Type type = this._types[this.cmbType.SelectedItem.ToString()];
        // The service supplies the suggested name for the type.
        this.txtName.Text = this._connectionService.GetDefaultName(type);
        // Suggested as default only while the type has no default connection yet.
        this.chkDefault.Checked = !this._connectionService.DefaultConnectionExists(type);
    }

    private void ConnectionWizardForm_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyPreview lets the form see Escape before the focused control does.
        if (e.KeyCode != Keys.Escape)
            return;
        // Closes directly, without consulting modified.
        this.Close();
    }

    private void ConnectionWizardForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        if (!this.stageOne)
            Process.Start(ConnectionHelper.GetConnectionHelpLink(this._connection.GetType()));
        else
            Process.Start("https://docs.vendor.example/workflow/documentation/49-connections");
    }

    private void txtName_TextChanged(object sender, EventArgs e)
    {
        // This also fires during Initialize, which is why Initialize resets modified at the end.
        this.modified = true;
    }

    private void chkDefault_CheckedChanged(object sender, EventArgs e)
    {
        this.modified = true;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // btnCancel carries DialogResult.Cancel, so an unmodified dialog closes without asking.
        if (!this.modified)
            return;
        // Yes closes and keeps the Cancel result.
        if (MessageBox.Show("Are you sure wish to close and lose your changes?", "Save Changes", MessageBoxButtons.YesNo) == DialogResult.Yes)
            this.Close();
        else
            this.DialogResult = DialogResult.None;
    }

    protected override void Dispose(bool disposing)
    {
        // components holds designer-created components, and its disposal is tied to the form's.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: firstPanel and secondPanel share one position, and the code shows only one
    /// at a time. The header is 550 wide, and SetHeader limits lblMessage's width from this.Width.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (ConnectionWizardForm));
        this.label1 = new Label();
        this.txtName = new TextBox();
        this.label2 = new Label();
        this.cmbType = new ComboBox();
        this.btnNext = new Button();
        this.btnBack = new Button();
        this.firstPanel = new Panel();
        this.chkDefault = new CheckBox();
        this.secondPanel = new Panel();
        this.btnCancel = new Button();
        this.headerPanel = new Panel();
        this.lblMessage = new Label();
        this.lblTitle = new Label();
        this.imgLogo = new PictureBox();
        this.firstPanel.SuspendLayout();
        this.headerPanel.SuspendLayout();
        ((ISupportInitialize) this.imgLogo).BeginInit();
        this.SuspendLayout();
        this.label1.AutoSize = true;
        this.label1.Location = new Point(0, 37);
        this.label1.Name = "label1";
        this.label1.Size = new Size(35, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Name";
        this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtName.Location = new Point(94, 34);
        this.txtName.Name = "txtName";
        this.txtName.Size = new Size(429, 20);
        this.txtName.TabIndex = 1;
        this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
        this.label2.AutoSize = true;
        this.label2.Location = new Point(0, 10);
        this.label2.Name = "label2";
        this.label2.Size = new Size(88, 13);
        this.label2.TabIndex = 2;
        this.label2.Text = "Connection Type";
        this.cmbType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbType.FormattingEnabled = true;
        this.cmbType.Location = new Point(94, 7);
        this.cmbType.Name = "cmbType";
        this.cmbType.Size = new Size(429, 21);
        this.cmbType.TabIndex = 3;
        this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);
        this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnNext.Location = new Point(382, 376);
        this.btnNext.Name = "btnNext";
        this.btnNext.Size = new Size(75, 23);
        this.btnNext.TabIndex = 4;
        this.btnNext.Text = "Next >";
        this.btnNext.UseVisualStyleBackColor = true;
        this.btnNext.Click += new EventHandler(this.btnNext_Click);
        this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnBack.Enabled = false;
        this.btnBack.Location = new Point(301, 376);
        this.btnBack.Name = "btnBack";
        this.btnBack.Size = new Size(75, 23);
        this.btnBack.TabIndex = 5;
        this.btnBack.Text = "< Back";
        this.btnBack.UseVisualStyleBackColor = true;
        this.btnBack.Click += new EventHandler(this.btnBack_Click);
        this.firstPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.firstPanel.Controls.Add((Control) this.chkDefault);
        this.firstPanel.Controls.Add((Control) this.label1);
        this.firstPanel.Controls.Add((Control) this.txtName);
        this.firstPanel.Controls.Add((Control) this.label2);
        this.firstPanel.Controls.Add((Control) this.cmbType);
        this.firstPanel.Location = new Point(12, 71);
        this.firstPanel.Name = "firstPanel";
        this.firstPanel.Size = new Size(526, 136);
        this.firstPanel.TabIndex = 7;
        this.chkDefault.AutoSize = true;
        this.chkDefault.Location = new Point(3, 64);
        this.chkDefault.Name = "chkDefault";
        this.chkDefault.Size = new Size(275, 17);
        this.chkDefault.TabIndex = 4;
        this.chkDefault.Text = "Default for new tasks which use this connection type";
        this.chkDefault.UseVisualStyleBackColor = true;
        this.chkDefault.CheckedChanged += new EventHandler(this.chkDefault_CheckedChanged);
        this.secondPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.secondPanel.Location = new Point(12, 71);
        this.secondPanel.Name = "secondPanel";
        this.secondPanel.Size = new Size(526, 299);
        this.secondPanel.TabIndex = 6;
        this.secondPanel.Visible = false;
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Location = new Point(463, 376);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(75, 23);
        this.btnCancel.TabIndex = 8;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        this.headerPanel.BackColor = SystemColors.Window;
        this.headerPanel.Controls.Add((Control) this.lblMessage);
        this.headerPanel.Controls.Add((Control) this.lblTitle);
        this.headerPanel.Controls.Add((Control) this.imgLogo);
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.Location = new Point(0, 0);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new Size(550, 65);
        this.headerPanel.TabIndex = 11;
        this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        this.lblMessage.Location = new Point(13, 36);
        this.lblMessage.Name = "lblMessage";
        this.lblMessage.Size = new Size(381, 29);
        this.lblMessage.TabIndex = 4;
        this.lblMessage.Text = "Please select a connection type and enter a name";
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.lblTitle.ForeColor = SystemColors.ControlDark;
        this.lblTitle.Location = new Point(12, 11);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new Size(107, 24);
        this.lblTitle.TabIndex = 4;
        this.lblTitle.Text = "Connection";
        this.imgLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.imgLogo.Location = new Point(400, 10);
        this.imgLogo.Name = "imgLogo";
        this.imgLogo.Size = new Size(138, 47);
        this.imgLogo.SizeMode = PictureBoxSizeMode.Zoom;
        this.imgLogo.TabIndex = 3;
        this.imgLogo.TabStop = false;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = (IButtonControl) this.btnCancel;
        this.ClientSize = new Size(550, 412);
        this.Controls.Add((Control) this.firstPanel);
        this.Controls.Add((Control) this.headerPanel);
        this.Controls.Add((Control) this.btnCancel);
        this.Controls.Add((Control) this.secondPanel);
        this.Controls.Add((Control) this.btnBack);
        this.Controls.Add((Control) this.btnNext);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConnectionWizardForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Connection Wizard";
        this.HelpButtonClicked += new CancelEventHandler(this.ConnectionWizardForm_HelpButtonClicked);
        this.KeyDown += new KeyEventHandler(this.ConnectionWizardForm_KeyDown);
        this.firstPanel.ResumeLayout(false);
        this.firstPanel.PerformLayout();
        this.headerPanel.ResumeLayout(false);
        this.headerPanel.PerformLayout();
        ((ISupportInitialize) this.imgLogo).EndInit();
        this.ResumeLayout(false);
    }
}
