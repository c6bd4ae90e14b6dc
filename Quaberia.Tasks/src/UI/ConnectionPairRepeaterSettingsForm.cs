/*
 * Lets the user edit a cloned repeater configuration in a dialog. Each active connection of one
 * primary type is paired with an optional connection of a different secondary type, and each pair
 * holds its own values for a shared set of managed settings. Settings is assigned after
 * construction and before the form loads, and is read back afterwards. On load the primary type is
 * selected; its handler rebuilds the secondary type list, and the secondary handler rebuilds the
 * pairings grid. Selecting a pairing row fills the values grid for that pair. Grid rows carry
 * titles and friendly names rather than ids, and every handler maps them back to objects in
 * _workingRepeaterSettings and edits those objects in place.
 */
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tasks.Helpers;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Quaberia.Tasks.UI
{
    /// <summary>
    /// Edits a copy of ConnectionPairRepeaterSettings. There is one pair per active primary
    /// connection of the chosen type, each with an optional secondary of another type and its own
    /// values for the selected managed settings.
    /// </summary>
    public class ConnectionPairRepeaterSettingsForm : Form
    {
        /// <summary>
        /// The working copy that every handler edits. It is cloned from the value given to
        /// Settings, and the Settings getter hands it back after pruning.
        /// </summary>
        private Quaberia.Tasks.Objects.ConnectionPairRepeaterSettings _workingRepeaterSettings;

        /// <summary>
        /// Passed to the helpers to resolve setting display names, current values and value types,
        /// and hashed into the TaskHashCode of each newly created setting value.
        /// </summary>
        private List<Quaberia.Core.Task> _childTasks;

        /// <summary>
        /// Used with the child tasks to resolve display names and current values for variable-based
        /// settings.
        /// </summary>
        private List<Variable> _workflowVariables;

        /// <summary>
        /// The selected managed settings. Every pair is kept with one value per entry here, and
        /// LoadManagedSettingValues takes display names from this list.
        /// </summary>
        private List<ManagedSetting> _managedSettings;

        /// <summary>
        /// Lists connections by type when the pairings load, and looks up single connections by id
        /// when a saved secondary is shown and when OK is checked.
        /// </summary>
        private IConnectionService _connectionService;

        /// <summary>
        /// A deferred LINQ query. Each First, ElementAt or foreach over it calls GetNames again and
        /// sorts again, so the order used is the order the cache reports at that moment.
        /// </summary>
        private IOrderedEnumerable<string> _connectionTypeNames;

        /// <summary>
        /// Active connections of the chosen primary type, ordered by title, with one grid row each.
        /// The field is null until LoadConnectionPairings first runs. GetConnectionPair, the
        /// Settings getter and the OK check all depend on it.
        /// </summary>
        private List<Connection> _primaryConnections;

        /// <summary>
        /// Connections of the chosen secondary type, ordered by title. Their titles follow a blank
        /// entry in the combo column, and cell edits map a chosen title back to a connection here.
        /// </summary>
        private List<Connection> _secondaryConnections;

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;

        private Label label1;

        private Label label2;

        private ComboBox cmbPrimaryConnectionType;

        private ComboBox cmbSecondaryConnectionType;

        private SplitContainer splitContainer1;

        private ToolStrip toolStrip1;

        private ToolStripButton btnEnableAll;

        private ToolStripButton btnDisableAll;

        private Label label3;

        private Label label4;

        private ToolStrip toolStrip2;

        private ToolStripButton btnSelectManagedSettings;

        private DataGridView dgvConnectionPairings;

        private DataGridView dgvManagedSettingValues;

        private DataGridViewCheckBoxColumn EnabledColumn;

        private DataGridViewTextBoxColumn PrimaryConnectionColumn;

        private DataGridViewComboBoxColumn SecondaryConnectionColumn;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripButton btnCopySettingValueToAllPairings;

        private Button btnOk;

        private Button btnCancel;

        private DataGridViewTextBoxColumn TypeColumn;

        /// <summary>
        /// Hidden column that holds each setting's identifier. Together with the Type column, it is
        /// the key the value handlers use to find a ManagedSettingValue.
        /// </summary>
        private DataGridViewTextBoxColumn IdentifierColumn;

        private DataGridViewTextBoxColumn NameColumn;

        private DataGridViewTextBoxColumn ValueColumn;

        public ConnectionPairRepeaterSettings Settings
        {
            get
            {
                // Runs on every read and needs LoadConnectionPairings to have filled
                // _primaryConnections. Pairs whose primary is not among the active connections of
                // the chosen primary type are dropped from the working copy, including pairs kept
                // from an earlier primary type.
                _workingRepeaterSettings.ConnectionPairs.RemoveAll((ConnectionPair cp) => !_primaryConnections.Any((Connection c) => c.Id == cp.PrimaryConnectionId));
                // The object returned is the working copy itself, not a further clone, so later
                // edits in the form still show through it.
                return this._workingRepeaterSettings;
            }
            set
            {
                // Edits go to a clone, so closing without OK leaves the caller's object unchanged.
                // Set this after construction, because display names need the child tasks and
                // variables, and before the form loads, because Load reads it.
                _workingRepeaterSettings = value.Clone();
                // The list is rebuilt on every assignment, so assigning Settings again replaces
                // the previous selection instead of merging with it.
                _managedSettings = new List<ManagedSetting>();
                // The managed setting list is rebuilt from the first pair only, so every pair is
                // expected to carry the same settings. With no pairs, or no values in the first
                // pair, the list stays empty.
                if (_workingRepeaterSettings.ConnectionPairs.FirstOrDefault()?.ManagedSettingValues?.Count > 0)
                {
                    // Invalid settings are gathered first and removed after the loop, because
                    // removing from the first pair's list while foreach walks it would throw.
                    List<(ManagedSettingTypeEnum, string)> invalidSettings = new List<(ManagedSettingTypeEnum, string)>();
                    foreach (ManagedSettingValue msv in _workingRepeaterSettings.ConnectionPairs.First().ManagedSettingValues)
                    {
                        // Needs _childTasks and _workflowVariables, which is why Settings must be
                        // set after the constructor has stored them.
                        string displayName = ManagedSettingsHelper.GetDisplayName(msv.Type, msv.Identifier, _childTasks, _workflowVariables);
                        if (displayName != null)
                        {
                            _managedSettings.Add(new ManagedSetting()
                            {
                                Type = msv.Type,
                                Identifier = msv.Identifier,
                                DisplayName = displayName
                            });
                        }
                        else
                        {
                            // A null display name means the setting no longer resolves against the
                            // child tasks or variables. Its values are removed from every pair,
                            // not just the first.
                            invalidSettings.Add((msv.Type, msv.Identifier));
                        }
                    }
                    if (invalidSettings.Count > 0)
                    {
                        foreach ((ManagedSettingTypeEnum Type, string Identifier) invalidSetting in invalidSettings)
                        {
                            foreach (ConnectionPair connectionPairing in _workingRepeaterSettings.ConnectionPairs)
                            {
                                // A value is matched by both type and identifier, so two settings
                                // that share an identifier but differ in type are kept apart.
                                connectionPairing.ManagedSettingValues.RemoveAll((ManagedSettingValue msv) => msv.Type == invalidSetting.Type && msv.Identifier == invalidSetting.Identifier);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only builds the controls and stores the sources. All data loading waits for Load, so
        /// Settings can still be assigned in between.
        /// </summary>
        public ConnectionPairRepeaterSettingsForm(IConnectionService connectionService, List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables)
        {
            InitializeComponent();
            _connectionService = connectionService;
            _childTasks = childTasks;
            _workflowVariables = workflowVariables;
        }

        private void ConnectionPairRepeaterSettingsForm_Load(object sender, EventArgs e)
        {
            // The names are sorted ordinally per string comparison defaults of OrderBy, and this
            // order decides both combo contents and the fallback type choices.
            _connectionTypeNames = from key in ConnectionTypeCache.Instance.GetNames()
                                   orderby key
                                   select key;
            if (string.IsNullOrEmpty(_workingRepeaterSettings.PrimaryConnectionTypeFullName))
            {
                // With no saved primary type, the alphabetically first type is chosen. First
                // throws when the type cache is empty.
                string name = _connectionTypeNames.First();
                // The full type name is stored, not the display name. The cache converts between
                // the two in both directions.
                _workingRepeaterSettings.PrimaryConnectionTypeFullName = ConnectionTypeCache.Instance.GetTypeByName(name).FullName;
            }
            foreach (string connectionTypeName in _connectionTypeNames)
            {
                cmbPrimaryConnectionType.Items.Add(connectionTypeName);
            }
            // If a saved full name no longer resolves in the cache, the lookup returns null and
            // the else branch selects index 0. Its handler then overwrites the saved primary type.
            Type primaryConnectionType = ConnectionTypeCache.Instance.GetTypeByFullName(_workingRepeaterSettings.PrimaryConnectionTypeFullName);
            if (primaryConnectionType != null)
            {
                // Setting the selection raises SelectedIndexChanged. That handler picks the
                // secondary type and, through it, loads the pairings grid.
                cmbPrimaryConnectionType.SelectedItem = ConnectionHelper.GetConnectionTypeName(primaryConnectionType);
            }
            else
            {
                // Index 0 is the alphabetically first name, and selecting it raises
                // SelectedIndexChanged just as the branch above does.
                cmbPrimaryConnectionType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each change of primary type rebuilds the secondary combo and, through its handler, the
        /// whole pairings grid. Existing pairs stay in the working list, and those for primaries no
        /// longer listed are pruned only when Settings is read.
        /// </summary>
        private void cmbPrimaryConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string primaryConnectionTypeName = cmbPrimaryConnectionType.SelectedItem.ToString();
            _workingRepeaterSettings.PrimaryConnectionTypeFullName = ConnectionTypeCache.Instance.GetTypeByName(primaryConnectionTypeName).FullName;
            // For example, a type name "Database" gives the header "Database Connection". The
            // secondary column gets the same treatment.
            PrimaryConnectionColumn.HeaderCell.Value = primaryConnectionTypeName + " Connection";
            // The secondary type must differ from the primary. When it is unset or the same, the
            // first type name is used, or the second if the first is the primary. ElementAt(1)
            // needs at least two connection types.
            if (string.IsNullOrEmpty(_workingRepeaterSettings.SecondaryConnectionTypeFullName) || _workingRepeaterSettings.PrimaryConnectionTypeFullName == _workingRepeaterSettings.SecondaryConnectionTypeFullName)
            {
                string name = _connectionTypeNames.First();
                string typeFullName = ConnectionTypeCache.Instance.GetTypeByName(name).FullName;
                if (typeFullName != _workingRepeaterSettings.PrimaryConnectionTypeFullName)
                {
                    _workingRepeaterSettings.SecondaryConnectionTypeFullName = typeFullName;
                }
                else
                {
                    // Example: with names Alpha, Beta and Gamma and primary Alpha, First gives
                    // Alpha, which matches the primary, so Beta becomes the secondary.
                    name = _connectionTypeNames.ElementAt(1);
                    _workingRepeaterSettings.SecondaryConnectionTypeFullName = ConnectionTypeCache.Instance.GetTypeByName(name).FullName;
                }
            }
            // Clearing resets SelectedIndex to -1, so the selection below always raises
            // SelectedIndexChanged and reloads the pairings, even when the secondary type is
            // unchanged.
            cmbSecondaryConnectionType.Items.Clear();
            foreach (string connectionTypeName in _connectionTypeNames)
            {
                // The primary type is left out, so the same type cannot be picked for both sides.
                if (connectionTypeName != primaryConnectionTypeName)
                {
                    cmbSecondaryConnectionType.Items.Add(connectionTypeName);
                }
            }
            // As with the primary type, a saved full name the cache cannot resolve falls back to
            // index 0, the first name other than the primary.
            Type secondaryConnectionType = ConnectionTypeCache.Instance.GetTypeByFullName(_workingRepeaterSettings.SecondaryConnectionTypeFullName);
            if (secondaryConnectionType != null)
            {
                cmbSecondaryConnectionType.SelectedItem = ConnectionHelper.GetConnectionTypeName(secondaryConnectionType);
            }
            else
            {
                cmbSecondaryConnectionType.SelectedIndex = 0;
            }
        }

        private void cmbSecondaryConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string connectionTypeName = cmbSecondaryConnectionType.SelectedItem.ToString();
            _workingRepeaterSettings.SecondaryConnectionTypeFullName = ConnectionTypeCache.Instance.GetTypeByName(connectionTypeName).FullName;
            SecondaryConnectionColumn.HeaderCell.Value = connectionTypeName + " Connection";
            // Every secondary type change also reloads the primary list, so both connection lists
            // always reflect the two current type choices.
            LoadConnectionPairings();
        }

        private void LoadConnectionPairings()
        {
            Type primaryConnectionType = ConnectionTypeCache.Instance.GetTypeByFullName(_workingRepeaterSettings.PrimaryConnectionTypeFullName);
            Type secondaryConnectionType = ConnectionTypeCache.Instance.GetTypeByFullName(_workingRepeaterSettings.SecondaryConnectionTypeFullName);
            // Grid rows are added in this title order, so a row's position matches its index in
            // _primaryConnections.
            _primaryConnections = (from c in _connectionService.GetConnectionsByType(primaryConnectionType)
                                   orderby c.Title
                                   select c).ToList();
            _secondaryConnections = (from c in _connectionService.GetConnectionsByType(secondaryConnectionType)
                                     orderby c.Title
                                     select c).ToList();
            // Rows and combo items are rebuilt from scratch. Anything shown before, including the
            // selection, is discarded.
            dgvConnectionPairings.Rows.Clear();
            SecondaryConnectionColumn.Items.Clear();
            // The blank first entry lets a pair have no secondary connection, which is stored as
            // Guid.Empty.
            SecondaryConnectionColumn.Items.Add(string.Empty);
            foreach (Connection secondaryConnection in _secondaryConnections)
            {
                SecondaryConnectionColumn.Items.Add(secondaryConnection.Title);
            }
            foreach (Connection primaryConnection in _primaryConnections)
            {
                // Pairs are matched by primary id. A primary connection without a pair gets a new
                // one, disabled and seeded with the current workflow value of each managed
                // setting, so every listed primary has a pair.
                ConnectionPair connectionPair = _workingRepeaterSettings.ConnectionPairs.FirstOrDefault((ConnectionPair cp) => cp.PrimaryConnectionId == primaryConnection.Id);
                if (connectionPair == null)
                {
                    connectionPair = new ConnectionPair()
                    {
                        Enabled = false,
                        PrimaryConnectionId = primaryConnection.Id,
                        SecondaryConnectionId = Guid.Empty,
                        ManagedSettingValues = (from ms in _managedSettings
                                                select new ManagedSettingValue()
                                                {
                                                    Type = ms.Type,
                                                    Identifier = ms.Identifier,
                                                    TaskHashCode = HashCodeHelper.CalculateHashCode(_childTasks),
                                                    Value = ManagedSettingsHelper.GetValue(ms.Type, ms.Identifier, _childTasks, _workflowVariables)
                                                }).ToList()
                    };
                    // Added to the working list so the pair survives the Settings getter's pruning
                    // for as long as its primary stays listed.
                    _workingRepeaterSettings.ConnectionPairs.Add(connectionPair);
                }
                Connection secondaryConnection2 = null;
                if (connectionPair.SecondaryConnectionId != Guid.Empty)
                {
                    // Looked up by id across all types, which is why the type check below is
                    // needed.
                    secondaryConnection2 = _connectionService.GetConnection(connectionPair.SecondaryConnectionId);
                    // A saved secondary of another type is shown blank. Only the display changes;
                    // the stored id stays until the cell is edited.
                    if (secondaryConnection2.GetType() != secondaryConnectionType)
                    {
                        secondaryConnection2 = null;
                    }
                }
                // Rows hold titles, not ids. GetConnectionPair maps a row back through the title,
                // so two connections with the same title resolve to the first.
                dgvConnectionPairings.Rows.Add(connectionPair.Enabled, primaryConnection.Title, secondaryConnection2?.Title ?? string.Empty);
            }
        }

        private void dgvConnectionPairings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header. The primary column is read-only, so only the check box
            // and the secondary combo can change a pair.
            if (e.RowIndex >= 0 && (e.ColumnIndex == SecondaryConnectionColumn.Index || e.ColumnIndex == EnabledColumn.Index))
            {
                ConnectionPair connectionPair = GetConnectionPair(e.RowIndex);
                if (e.ColumnIndex == SecondaryConnectionColumn.Index)
                {
                    // A null cell value is treated like the blank entry and clears the secondary.
                    string secondaryConnectionName = dgvConnectionPairings.Rows[e.RowIndex].Cells[SecondaryConnectionColumn.Index].Value?.ToString();
                    if (!string.IsNullOrEmpty(secondaryConnectionName))
                    {
                        // The combo offers only titles from _secondaryConnections, so a match
                        // exists. With duplicate titles the first connection wins.
                        Connection secondaryConnection = _secondaryConnections.First((Connection c) => c.Title == secondaryConnectionName);
                        connectionPair.SecondaryConnectionId = secondaryConnection.Id;
                    }
                    else
                    {
                        // An empty secondary is allowed here. The OK check refuses it only when
                        // the pair is enabled.
                        connectionPair.SecondaryConnectionId = Guid.Empty;
                    }
                }
                else
                {
                    // For a check box cell this fires when the edit is committed, not on each
                    // click.
                    connectionPair.Enabled = (bool)dgvConnectionPairings.Rows[e.RowIndex].Cells[EnabledColumn.Index].Value;
                }
            }
        }

        /// <summary>
        /// Keeps the values grid in step with the selected pair. It also runs when rows are cleared
        /// or added during a reload.
        /// </summary>
        private void dgvConnectionPairings_SelectionChanged(object sender, EventArgs e)
        {
            LoadManagedSettingValues();
        }

        private void btnEnableAll_Click(object sender, EventArgs e)
        {
            SetAllEnabledFlags(enabled: true);
        }

        private void btnDisableAll_Click(object sender, EventArgs e)
        {
            SetAllEnabledFlags(enabled: false);
        }

        /// <summary>
        /// Only rows in the grid are touched, one per listed primary. Pairs for primaries not
        /// currently listed keep their flag.
        /// </summary>
        private void SetAllEnabledFlags(bool enabled)
        {
            foreach (DataGridViewRow row in dgvConnectionPairings.Rows)
            {
                // Writing the cell raises CellValueChanged, and that handler is what updates each
                // pair's Enabled flag.
                row.Cells[EnabledColumn.Index].Value = enabled;
            }
        }

        private void btnSelectManagedSettings_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after its result and ManagedSettings have been
            // read.
            using (ManagedSettingsSelectionForm form = new ManagedSettingsSelectionForm(_childTasks, _workflowVariables))
            {
                // The selection dialog works on a clone, so cancelling it changes nothing here.
                // The Contains checks below rely on ManagedSetting's own equality across these
                // copies.
                form.ManagedSettings = _managedSettings.Clone();
                if (form.ShowDialog() == DialogResult.OK)
                {
                    List<ManagedSetting> selectedSettings = form.ManagedSettings;
                    foreach (ManagedSetting managedSetting in selectedSettings)
                    {
                        if (!_managedSettings.Contains(managedSetting))
                        {
                            // Only newly added entries get a display name here. Entries already in
                            // _managedSettings keep the ones they have.
                            managedSetting.DisplayName = ManagedSettingsHelper.GetDisplayName(managedSetting.Type, managedSetting.Identifier, _childTasks, _workflowVariables);
                            _managedSettings.Add(managedSetting);
                            // A newly selected setting is added to every pair with its current
                            // workflow value, so all pairs keep the same set of settings.
                            foreach (ConnectionPair connectionPairing in _workingRepeaterSettings.ConnectionPairs)
                            {
                                // Every pair in the working list gets the value, including pairs
                                // whose primary is not listed. That keeps the
                                // one-value-per-setting rule for all of them.
                                connectionPairing.ManagedSettingValues.Add(new ManagedSettingValue()
                                {
                                    Type = managedSetting.Type,
                                    Identifier = managedSetting.Identifier,
                                    TaskHashCode = HashCodeHelper.CalculateHashCode(_childTasks),
                                    Value = ManagedSettingsHelper.GetValue(managedSetting.Type, managedSetting.Identifier, _childTasks, _workflowVariables)
                                });
                            }
                        }
                    }
                    // The index only advances when nothing was removed, because RemoveAt shifts
                    // the next item into slot i.
                    int i = 0;
                    // Example: _managedSettings [A, B, C] and a selection [A, C]. A is kept and i
                    // becomes 1; B is removed and C shifts to slot 1; C is kept and i becomes 2,
                    // which ends the loop.
                    while (i < _managedSettings.Count)
                    {
                        ManagedSetting managedSetting2 = _managedSettings[i];
                        if (!selectedSettings.Contains(managedSetting2))
                        {
                            _managedSettings.RemoveAt(i);
                            foreach (ConnectionPair connectionPairing2 in _workingRepeaterSettings.ConnectionPairs)
                            {
                                connectionPairing2.ManagedSettingValues.RemoveAll((ManagedSettingValue ms) => ms.Type == managedSetting2.Type && ms.Identifier == managedSetting2.Identifier);
                            }
                            continue;
                        }
                        i++;
                    }
                    // Refreshes the values grid so that added and removed settings show for the
                    // selected pair.
                    LoadManagedSettingValues();
                }
            }
        }

        /// <summary>
        /// The grid is cleared first. It is refilled only when exactly one pairing row is selected;
        /// MultiSelect is off, so this means no selection leaves it empty.
        /// </summary>
        private void LoadManagedSettingValues()
        {
            dgvManagedSettingValues.Rows.Clear();
            if (dgvConnectionPairings.SelectedRows.Count == 1)
            {
                // The pair is found through the primary title in the selected row.
                ConnectionPair connectionPairing = GetConnectionPair(dgvConnectionPairings.SelectedRows[0].Index);
                foreach (ManagedSettingValue managedSettingValue in connectionPairing.ManagedSettingValues)
                {
                    // Display names are filled in lazily from _managedSettings. This needs every
                    // value in the pair to have a matching entry there.
                    if (string.IsNullOrEmpty(managedSettingValue.DisplayName))
                    {
                        managedSettingValue.DisplayName = _managedSettings.FirstOrDefault((ManagedSetting ms) => ms.Type == managedSettingValue.Type && ms.Identifier == managedSettingValue.Identifier).DisplayName;
                    }
                }
                // Rows are sorted by the enum value of the type and then by display name, not by
                // the friendly type name shown.
                foreach (ManagedSettingValue managedSettingValue2 in from msv in connectionPairing.ManagedSettingValues
                                                                     orderby msv.Type, msv.DisplayName
                                                                     select msv)
                {
                    // The identifier goes into a hidden column. The edit and copy handlers read it
                    // back, together with the type, to find the value.
                    dgvManagedSettingValues.Rows.Add(managedSettingValue2.Type.ToFriendlyName(), managedSettingValue2.Identifier, managedSettingValue2.DisplayName, managedSettingValue2.Value);
                }
            }
        }

        /// <summary>
        /// Copies the Value cell of the selected settings row into the matching value of every
        /// pair.
        /// </summary>
        private void btnCopySettingValueToAllPairings_Click(object sender, EventArgs e)
        {
            if (dgvManagedSettingValues.SelectedRows.Count == 1)
            {
                // Runs only with one settings row selected, which requires a pairing to be
                // selected and the grid to be filled.
                int settingRowIndex = dgvManagedSettingValues.SelectedRows[0].Index;
                // The type is parsed back from its friendly name, so ToFriendlyName and
                // ToManagedSettingTypeEnum must round-trip.
                ManagedSettingTypeEnum settingType = dgvManagedSettingValues.Rows[settingRowIndex].Cells[TypeColumn.Index].Value.ToString().ToManagedSettingTypeEnum();
                string settingIdentifier = dgvManagedSettingValues.Rows[settingRowIndex].Cells[IdentifierColumn.Index].Value.ToString();
                string value = (string)(QuaberiaObject)dgvManagedSettingValues.Rows[settingRowIndex].Cells[ValueColumn.Index].Value.ToString();
                // The count covers all pairs, enabled or not. Each pair that carries this setting
                // gets the value.
                if (MessageBox.Show(this, string.Format("Are you sure you want to copy '{0}' to all {1} connection pairs?", value, _workingRepeaterSettings.ConnectionPairs.Count), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Other pairs change in place. The grid shows only the selected pair, which
                    // already holds this value.
                    QuaberiaObject valueZ = value;
                    // Pairs for primaries not currently listed are updated too, even though the
                    // Settings getter later drops them.
                    foreach (ConnectionPair connectionPairing in _workingRepeaterSettings.ConnectionPairs)
                    {
                        ManagedSettingValue managedSettingValue = connectionPairing.ManagedSettingValues.FirstOrDefault((ManagedSettingValue msv) => msv.Type == settingType && msv.Identifier == settingIdentifier);
                        if (managedSettingValue != null)
                        {
                            managedSettingValue.Value = valueZ;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects a typed value before it reaches the pair. Setting e.Cancel keeps the cell in
        /// edit mode until the text is valid or the edit is abandoned.
        /// </summary>
        private void dgvManagedSettingValues_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dgvConnectionPairings.SelectedRows.Count == 1 && e.RowIndex >= 0 && e.ColumnIndex == ValueColumn.Index)
            {
                ConnectionPair connectionPairing = GetConnectionPair(dgvConnectionPairings.SelectedRows[0].Index);
                ManagedSettingTypeEnum settingType = dgvManagedSettingValues.Rows[e.RowIndex].Cells[TypeColumn.Index].Value.ToString().ToManagedSettingTypeEnum();
                string settingIdentifier = dgvManagedSettingValues.Rows[e.RowIndex].Cells[IdentifierColumn.Index].Value.ToString();
                ManagedSettingValue managedSettingValue = connectionPairing.ManagedSettingValues.FirstOrDefault((ManagedSettingValue msv) => msv.Type == settingType && msv.Identifier == settingIdentifier);
                if (managedSettingValue != null)
                {
                    // The declared type comes from the helper, based on the value and the child
                    // tasks. A null result skips all checking.
                    Type settingValueType = ManagedSettingsHelper.GetType(managedSettingValue, _childTasks);
                    string settingStringValue = (string)(QuaberiaObject)e.FormattedValue.ToString();
                    // This only checks that the text converts to the setting's declared type.
                    // Settings typed as QuaberiaObject, or whose type is unknown, accept any text.
                    // For a nullable type an empty string passes. Other text goes through
                    // Convert.ChangeType, which uses the current culture.
                    if (settingValueType != null && settingValueType != typeof(QuaberiaObject))
                    {
                        bool isNullable = false;
                        // Example: for int?, an empty string passes and "12" is checked against
                        // int. For plain int, an empty string fails, because Convert.ChangeType
                        // cannot parse it.
                        if (settingValueType.IsGenericType && settingValueType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            isNullable = true;
                            settingValueType = settingValueType.GetGenericArguments()[0];
                        }
                        if (!isNullable || !string.IsNullOrEmpty(settingStringValue))
                        {
                            try
                            {
                                // The converted result is discarded. The call only tests whether
                                // conversion succeeds, and the text is what gets stored.
                                Convert.ChangeType(settingStringValue, settingValueType);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(this, string.Format("The value '{0}' is invalid. {1}", e.FormattedValue, ex.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after CellValidating has accepted the text and the edit commits. It writes the new
        /// text into the selected pair's value.
        /// </summary>
        private void dgvManagedSettingValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvConnectionPairings.SelectedRows.Count == 1 && e.RowIndex >= 0 && e.ColumnIndex == ValueColumn.Index)
            {
                ConnectionPair connectionPairing = GetConnectionPair(dgvConnectionPairings.SelectedRows[0].Index);
                ManagedSettingTypeEnum settingType = dgvManagedSettingValues.Rows[e.RowIndex].Cells[TypeColumn.Index].Value.ToString().ToManagedSettingTypeEnum();
                string settingIdentifier = dgvManagedSettingValues.Rows[e.RowIndex].Cells[IdentifierColumn.Index].Value.ToString();
                ManagedSettingValue managedSettingValue = connectionPairing.ManagedSettingValues.FirstOrDefault((ManagedSettingValue msv) => msv.Type == settingType && msv.Identifier == settingIdentifier);
                // If no value matches the type and identifier in the row, the edit is shown in the
                // grid but not stored.
                if (managedSettingValue != null)
                {
                    // The value is stored as text. CellValidating has already checked that it
                    // converts to the setting's type.
                    managedSettingValue.Value = dgvManagedSettingValues.Rows[e.RowIndex].Cells[ValueColumn.Index].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Maps a pairing grid row back to its pair: row index to primary title, title to
        /// connection, then connection id to pair. First throws if the title is not among
        /// _primaryConnections, and rows are built only from that list.
        /// </summary>
        private ConnectionPair GetConnectionPair(int rowIndex)
        {
            string primaryConnectionName = dgvConnectionPairings.Rows[rowIndex].Cells[PrimaryConnectionColumn.Index].Value.ToString();
            Connection primaryConnection = _primaryConnections.First((Connection c) => c.Title == primaryConnectionName);
            // Returns null when the primary has no pair. LoadConnectionPairings creates one for
            // every listed primary.
            return _workingRepeaterSettings.ConnectionPairs.FirstOrDefault((ConnectionPair cp) => cp.PrimaryConnectionId == primaryConnection.Id);
        }

        /// <summary>
        /// Clicking Ok closes the form with DialogResult.OK, and the check below can cancel that
        /// close.
        /// </summary>
        private void ConnectionPairRepeaterSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the Ok button sets DialogResult.OK. Every other close, including the window's
            // close box, asks before discarding edits.
            if (DialogResult == DialogResult.OK)
            {
                // OK is refused while any enabled pair in the working list has no secondary
                // connection, or a listed pair has one not of the chosen secondary type, and the
                // form stays open.
                Type secondaryConnectionType = ConnectionTypeCache.Instance.GetTypeByFullName(_workingRepeaterSettings.SecondaryConnectionTypeFullName);
                // Pairs whose primary is not listed are checked only for a missing secondary, and
                // the connection type check applies only to listed ones.
                if (_workingRepeaterSettings.ConnectionPairs.Any((ConnectionPair cp) => cp.Enabled && (cp.SecondaryConnectionId == Guid.Empty
                    || (_primaryConnections.Any((Connection c) => c.Id == cp.PrimaryConnectionId)
                        && _connectionService.GetConnection(cp.SecondaryConnectionId)?.GetType() != secondaryConnectionType))))
                {
                    // The message names the type shown in the secondary combo, for example "A
                    // Database connection must be selected for all enabled connection pairs."
                    MessageBox.Show(this, string.Format("A {0} connection must be selected for all enabled connection pairs.", cmbSecondaryConnectionType.SelectedItem), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
            }
            else if (MessageBox.Show(this, "Are you sure you want to close without saving?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                // Cancelling the close keeps the form open with all edits in the working copy
                // intact.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The standard form dispose pattern: the component container is released only on an
        /// explicit dispose, and then the base releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler: Load, FormClosing, both type combos, value
        /// change and selection in the pairings grid, validation and value change in the values
        /// grid, and the four tool buttons. Neither grid lets the user add, delete or multi-select
        /// rows. Primary, Type, Identifier and Name are read-only, and Identifier is hidden. Ok and
        /// Cancel work only through their DialogResult values.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            cmbPrimaryConnectionType = new System.Windows.Forms.ComboBox();
            cmbSecondaryConnectionType = new System.Windows.Forms.ComboBox();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            dgvConnectionPairings = new System.Windows.Forms.DataGridView();
            EnabledColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            PrimaryConnectionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            SecondaryConnectionColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            btnEnableAll = new System.Windows.Forms.ToolStripButton();
            btnDisableAll = new System.Windows.Forms.ToolStripButton();
            label3 = new System.Windows.Forms.Label();
            dgvManagedSettingValues = new System.Windows.Forms.DataGridView();
            TypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IdentifierColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            toolStrip2 = new System.Windows.Forms.ToolStrip();
            btnSelectManagedSettings = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            btnCopySettingValueToAllPairings = new System.Windows.Forms.ToolStripButton();
            label4 = new System.Windows.Forms.Label();
            btnOk = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvConnectionPairings).BeginInit();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvManagedSettingValues).BeginInit();
            toolStrip2.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(125, 13);
            label1.TabIndex = 0;
            label1.Text = "Primary Connection Type";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 47);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(142, 13);
            label2.TabIndex = 1;
            label2.Text = "Secondary Connection Type";
            // 
            // cmbPrimaryConnectionType
            // 
            cmbPrimaryConnectionType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            cmbPrimaryConnectionType.FormattingEnabled = true;
            cmbPrimaryConnectionType.Location = new System.Drawing.Point(160, 17);
            cmbPrimaryConnectionType.Name = "cmbPrimaryConnectionType";
            cmbPrimaryConnectionType.Size = new System.Drawing.Size(672, 21);
            cmbPrimaryConnectionType.TabIndex = 2;
            cmbPrimaryConnectionType.SelectedIndexChanged += cmbPrimaryConnectionType_SelectedIndexChanged;
            // 
            // cmbSecondaryConnectionType
            // 
            cmbSecondaryConnectionType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            cmbSecondaryConnectionType.FormattingEnabled = true;
            cmbSecondaryConnectionType.Location = new System.Drawing.Point(160, 44);
            cmbSecondaryConnectionType.Name = "cmbSecondaryConnectionType";
            cmbSecondaryConnectionType.Size = new System.Drawing.Size(672, 21);
            cmbSecondaryConnectionType.TabIndex = 3;
            cmbSecondaryConnectionType.SelectedIndexChanged += cmbSecondaryConnectionType_SelectedIndexChanged;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            splitContainer1.Location = new System.Drawing.Point(12, 82);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(dgvConnectionPairings);
            splitContainer1.Panel1.Controls.Add(toolStrip1);
            splitContainer1.Panel1.Controls.Add(label3);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(dgvManagedSettingValues);
            splitContainer1.Panel2.Controls.Add(toolStrip2);
            splitContainer1.Panel2.Controls.Add(label4);
            splitContainer1.Size = new System.Drawing.Size(820, 438);
            splitContainer1.SplitterDistance = 406;
            splitContainer1.TabIndex = 4;
            // 
            // dgvConnectionPairings
            // 
            dgvConnectionPairings.AllowUserToAddRows = false;
            dgvConnectionPairings.AllowUserToDeleteRows = false;
            dgvConnectionPairings.AllowUserToResizeRows = false;
            dgvConnectionPairings.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            dgvConnectionPairings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgvConnectionPairings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvConnectionPairings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { EnabledColumn, PrimaryConnectionColumn, SecondaryConnectionColumn });
            dgvConnectionPairings.Location = new System.Drawing.Point(0, 46);
            dgvConnectionPairings.MultiSelect = false;
            dgvConnectionPairings.Name = "dgvConnectionPairings";
            dgvConnectionPairings.RowHeadersVisible = false;
            dgvConnectionPairings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvConnectionPairings.Size = new System.Drawing.Size(406, 392);
            dgvConnectionPairings.TabIndex = 15;
            dgvConnectionPairings.CellValueChanged += dgvConnectionPairings_CellValueChanged;
            dgvConnectionPairings.SelectionChanged += dgvConnectionPairings_SelectionChanged;
            // 
            // EnabledColumn
            // 
            EnabledColumn.FillWeight = 33f;
            EnabledColumn.HeaderText = "Enabled";
            EnabledColumn.Name = "EnabledColumn";
            // 
            // PrimaryConnectionColumn
            // 
            PrimaryConnectionColumn.HeaderText = "Primary Connection";
            PrimaryConnectionColumn.Name = "PrimaryConnectionColumn";
            PrimaryConnectionColumn.ReadOnly = true;
            // 
            // SecondaryConnectionColumn
            // 
            SecondaryConnectionColumn.HeaderText = "Secondary Connection";
            SecondaryConnectionColumn.Name = "SecondaryConnectionColumn";
            // 
            // toolStrip1
            // 
            toolStrip1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            toolStrip1.AutoSize = false;
            toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { btnEnableAll, btnDisableAll });
            toolStrip1.Location = new System.Drawing.Point(0, 21);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(406, 25);
            toolStrip1.TabIndex = 14;
            toolStrip1.Text = "toolStrip1";
            // 
            // btnEnableAll
            // 
            btnEnableAll.Image = Quaberia.Tasks.Properties.Resources.link_ok;
            btnEnableAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnEnableAll.Name = "btnEnableAll";
            btnEnableAll.Size = new System.Drawing.Size(79, 22);
            btnEnableAll.Text = "Enable All";
            btnEnableAll.Click += btnEnableAll_Click;
            // 
            // btnDisableAll
            // 
            btnDisableAll.Image = Quaberia.Tasks.Properties.Resources.link_delete;
            btnDisableAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnDisableAll.Name = "btnDisableAll";
            btnDisableAll.Size = new System.Drawing.Size(82, 22);
            btnDisableAll.Text = "Disable All";
            btnDisableAll.Click += btnDisableAll_Click;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(0, 3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(101, 13);
            label3.TabIndex = 0;
            label3.Text = "Connection Pairings";
            // 
            // dgvManagedSettingValues
            // 
            dgvManagedSettingValues.AllowUserToAddRows = false;
            dgvManagedSettingValues.AllowUserToDeleteRows = false;
            dgvManagedSettingValues.AllowUserToResizeRows = false;
            dgvManagedSettingValues.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            dgvManagedSettingValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgvManagedSettingValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvManagedSettingValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { TypeColumn, IdentifierColumn, NameColumn, ValueColumn });
            dgvManagedSettingValues.Location = new System.Drawing.Point(0, 46);
            dgvManagedSettingValues.MultiSelect = false;
            dgvManagedSettingValues.Name = "dgvManagedSettingValues";
            dgvManagedSettingValues.RowHeadersVisible = false;
            dgvManagedSettingValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvManagedSettingValues.Size = new System.Drawing.Size(410, 392);
            dgvManagedSettingValues.TabIndex = 16;
            dgvManagedSettingValues.CellValidating += dgvManagedSettingValues_CellValidating;
            dgvManagedSettingValues.CellValueChanged += dgvManagedSettingValues_CellValueChanged;
            // 
            // TypeColumn
            // 
            TypeColumn.FillWeight = 60f;
            TypeColumn.HeaderText = "Type";
            TypeColumn.Name = "TypeColumn";
            TypeColumn.ReadOnly = true;
            // 
            // IdentifierColumn
            // 
            IdentifierColumn.HeaderText = "Identifier";
            IdentifierColumn.Name = "IdentifierColumn";
            IdentifierColumn.ReadOnly = true;
            IdentifierColumn.Visible = false;
            // 
            // NameColumn
            // 
            NameColumn.HeaderText = "Name";
            NameColumn.Name = "NameColumn";
            NameColumn.ReadOnly = true;
            // 
            // ValueColumn
            // 
            ValueColumn.HeaderText = "Value";
            ValueColumn.Name = "ValueColumn";
            // 
            // toolStrip2
            // 
            toolStrip2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            toolStrip2.AutoSize = false;
            toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { btnSelectManagedSettings, toolStripSeparator2, btnCopySettingValueToAllPairings });
            toolStrip2.Location = new System.Drawing.Point(0, 21);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new System.Drawing.Size(410, 25);
            toolStrip2.TabIndex = 15;
            toolStrip2.Text = "toolStrip2";
            // 
            // btnSelectManagedSettings
            // 
            btnSelectManagedSettings.Image = Properties.Resources.list_edit;
            btnSelectManagedSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSelectManagedSettings.Name = "btnSelectManagedSettings";
            btnSelectManagedSettings.Size = new System.Drawing.Size(156, 22);
            btnSelectManagedSettings.Text = "Select Managed Settings";
            btnSelectManagedSettings.Click += btnSelectManagedSettings_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnCopySettingValueToAllPairings
            // 
            btnCopySettingValueToAllPairings.Image = Properties.Resources.list_export;
            btnCopySettingValueToAllPairings.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnCopySettingValueToAllPairings.Name = "btnCopySettingValueToAllPairings";
            btnCopySettingValueToAllPairings.Size = new System.Drawing.Size(163, 22);
            btnCopySettingValueToAllPairings.Text = "Copy Value To All Pairings";
            btnCopySettingValueToAllPairings.ToolTipText = "Apply the currently selected setting value to all connection pairings";
            btnCopySettingValueToAllPairings.Click += btnCopySettingValueToAllPairings_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(0, 3);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(123, 13);
            label4.TabIndex = 0;
            label4.Text = "Managed Setting Values";
            // 
            // btnOk
            // 
            btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(676, 526);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 9;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(757, 526);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // ConnectionPairRepeaterSettingsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(844, 561);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(splitContainer1);
            Controls.Add(cmbSecondaryConnectionType);
            Controls.Add(cmbPrimaryConnectionType);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "ConnectionPairRepeaterSettingsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Connection Pair Repeater Settings";
            FormClosing += ConnectionPairRepeaterSettingsForm_FormClosing;
            Load += ConnectionPairRepeaterSettingsForm_Load;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvConnectionPairings).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvManagedSettingValues).EndInit();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
