/*
 * A drop-down control that lists the saved connections of type T sorted by title and lets the user
 * pick one, create or edit one through a wizard, clear the choice, or apply it to every task in
 * the active workflow. Assigning ConnectionPointer loads the list from a ConnectionService and
 * preselects the matching entry, and reading it wraps whatever is selected at that moment.
 * Selection changes drive ToggleButtons, while double-click, Set-All and Clear close the drop-down
 * through the editor service. Which buttons can be used also depends on the user's access level
 * for the "Connections" area, which is read once in the constructor.
 */
using System;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Authentication.Core;

namespace Quaberia.Core.Forms
{
    public partial class ConnectionPickerForm<T> : UserControl where T : Connection
    {
        #region Fields/Properties

        /// <summary>
        /// Supplied by the host and used only to close the drop-down.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;
        private T _selectedConnection;
        /// <summary>
        /// Read once at construction; it decides whether New is enabled, whether Edit is labelled
        /// View, and whether Edit can be enabled at all.
        /// </summary>
        private AccessLevel _connectionAccessLevel;

        public ConnectionPointer<T> ConnectionPointer
        {
            get
            {
                if (lbConnections.SelectedItem != null)
                    return new ConnectionPointer<T>((T)lbConnections.SelectedItem);

                // With nothing selected the getter returns a pointer built from Guid.Empty, so a
                // cleared picker yields an empty pointer rather than null.
                return new ConnectionPointer<T>(Guid.Empty);
            }

            set
            {
                using (var connectionService = new ConnectionService())
                {
                    // A null value leaves _selectedConnection as it was, so an earlier selection
                    // can still be matched below.
                    if (value != null)
                        _selectedConnection = value.GetConnection(connectionService);

                    var connections = connectionService.GetConnectionsByType<T>(false);
                    // Sorting before adding gives a list ordered by Title, for example "Alpha"
                    // before "Beta".
                    connections.Sort(CompareConnectionsByName);

                    foreach (var connection in connections)
                    {
                        var index = lbConnections.Items.Add(connection);

                        // Matching is by Id because the listed objects come from a separate query
                        // and need not be the same instances as _selectedConnection.
                        if (_selectedConnection != null && connection.Id == _selectedConnection.Id)
                        {
                            lbConnections.SelectedIndex = index;
                            ToggleButtons(true);
                        }
                    }
                }
            }
        }

        #endregion

        #region Construction/Disposal

        public ConnectionPickerForm(System.Windows.Forms.Design.IWindowsFormsEditorService editorService, bool runtimeMode)
        {
            InitializeComponent();

            _editorService = editorService;
            _connectionAccessLevel = RunTime.UserManager.AreaAccess("Connections");
            // New needs both design mode and Manage access; users with View access see Edit
            // relabelled as View.
            btnNew.Enabled = !runtimeMode && _connectionAccessLevel == AccessLevel.Manage;
            if (_connectionAccessLevel == AccessLevel.View)
                btnEdit.Text = "View";

            string connectionType = Helpers.ConnectionHelper.GetConnectionTypeName(typeof(T));
            btnNew.ToolTipText = string.Format("Create a new {0} connection", connectionType);
            btnSetAll.ToolTipText = string.Format("Use the selected connection on all tasks requiring a {0} connection", connectionType);
        }

        #endregion

        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                using (var cs = new ConnectionService())
                using (var wizard = new Core.UI.ConnectionWizardForm(cs, typeof(T)))
                {
                    // Only an OK result saves the new connection and then adds and selects it. Any
                    // exception from the wizard or the save is shown as a warning instead of being
                    // thrown.
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        Connection connection = wizard.Connection;
                        cs.SaveConnection(connection);
                        lbConnections.SelectedIndex = lbConnections.Items.Add(connection);
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbConnections.SelectedItem != null)
                {
                    Connection connection = (T)lbConnections.SelectedItem;
                    using (var cs = new ConnectionService())
                    using (var wizard = new Core.UI.ConnectionWizardForm(cs, connection))
                    {
                        if (wizard.ShowDialog() == DialogResult.OK)
                        {
                            connection = wizard.Connection;
                            // The edited connection is saved only on OK, and the list entry is
                            // left as it is.
                            cs.SaveConnection(connection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private int CompareConnectionsByName(T c1, T c2)
        {
            return c1.Title.CompareTo(c2.Title);
        }

        private void lbConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleButtons(lbConnections.SelectedItem != null);
        }

        private void lbConnections_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking accepts the current selection by closing the drop-down.
            _editorService.CloseDropDown();
        }

        private void btnSetAll_Click(object sender, EventArgs e)
        {
            // Passes the getter's result, so the current list selection is applied to the active
            // workflow.
            Helpers.ConnectionHelper.SetAllConnections<T>(RunTime.ActiveWorkflow, ConnectionPointer);
            _editorService.CloseDropDown();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Index -1 clears the selection, which raises SelectedIndexChanged and turns the
            // buttons off; ConnectionPointer then returns the empty pointer.
            lbConnections.SelectedIndex = -1;
            _editorService.CloseDropDown();
        }

        private void ToggleButtons(bool enabled)
        {
            // The cast runs only when enabled is true, so callers must pass true only while an
            // item is selected. Edit stays off for remote connections and for users with no
            // access.
            btnEdit.Enabled = enabled && _connectionAccessLevel != AccessLevel.None && !((Connection)lbConnections.SelectedItem).IsRemote;
            btnSetAll.Enabled = enabled;
            btnClear.Enabled = enabled;
        }
    }
}
