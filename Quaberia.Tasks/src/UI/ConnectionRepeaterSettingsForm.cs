using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.UI
{
    /// <summary>
    /// Picks the connections a connection repeater loops through: a connection type, then every
    /// connection of it or those ticked in the list.
    /// </summary>
    public class ConnectionRepeaterSettingsForm : Form
    {
        private ComboBox cmbConnectionType;
        private RadioButton rdoAll;
        private RadioButton rdoManual;
        private CheckedListBox lstConnections;
        private Button btnOk;
        private Button btnCancel;
        private ConnectionRepeaterSettings _settings;

        public ConnectionRepeaterSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Edits go to a copy; read the property after OK for the result.
        /// </summary>
        public ConnectionRepeaterSettings ConnectionSettings
        {
            get { return _settings; }
            set
            {
                _settings = new ConnectionRepeaterSettings
                {
                    ConnectionTypeName = value.ConnectionTypeName,
                    SelectionType = value.SelectionType,
                    SelectedConnections = new List<Guid>(value.SelectedConnections)
                };
            }
        }

        private void ConnectionRepeaterSettingsForm_Load(object sender, EventArgs e)
        {
            foreach (string name in ConnectionTypeCache.Instance.GetNames().OrderBy(n => n))
            {
                cmbConnectionType.Items.Add(name);
            }
            Type type = string.IsNullOrEmpty(_settings.ConnectionTypeName) ? null : ConnectionTypeCache.Instance.GetTypeByFullName(_settings.ConnectionTypeName);
            rdoAll.Checked = _settings.SelectionType == SelectionTypeEnum.All;
            rdoManual.Checked = !rdoAll.Checked;
            // Selecting the type fills the connection list, ticking the saved selection.
            cmbConnectionType.SelectedItem = type == null ? null : ConnectionTypeCache.Instance.GetNames().FirstOrDefault(n => ConnectionTypeCache.Instance.GetTypeByName(n) == type);
        }

        private void cmbConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstConnections.Items.Clear();
            Type type = ConnectionTypeCache.Instance.GetTypeByName((string)cmbConnectionType.SelectedItem);
            if (type == null)
            {
                return;
            }
            using (ConnectionService service = new ConnectionService())
            {
                foreach (Connection connection in service.GetConnectionsByType(type, true).OrderBy(c => c.Title))
                {
                    lstConnections.Items.Add(new ConnectionItem(connection), _settings.SelectedConnections.Contains(connection.Id));
                }
            }
        }

        private void rdoManual_CheckedChanged(object sender, EventArgs e)
        {
            lstConnections.Enabled = rdoManual.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Type type = ConnectionTypeCache.Instance.GetTypeByName((string)cmbConnectionType.SelectedItem);
            if (type == null)
            {
                MessageBox.Show(this, "Choose a connection type.", "Connection Repeater", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _settings.ConnectionTypeName = type.FullName;
            _settings.SelectionType = rdoAll.Checked ? SelectionTypeEnum.All : SelectionTypeEnum.Manual;
            _settings.SelectedConnections = lstConnections.CheckedItems.Cast<ConnectionItem>().Select(c => c.Id).ToList();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            cmbConnectionType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 12, Width = 360 };
            rdoAll = new RadioButton { Text = "All connections of this type", Left = 12, Top = 44, Width = 360 };
            rdoManual = new RadioButton { Text = "The connections ticked below", Left = 12, Top = 68, Width = 360 };
            lstConnections = new CheckedListBox { Left = 12, Top = 94, Width = 360, Height = 200, CheckOnClick = true };
            btnOk = new Button { Text = "OK", Left = 216, Top = 304, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 297, Top = 304, Width = 75, DialogResult = DialogResult.Cancel };
            cmbConnectionType.SelectedIndexChanged += cmbConnectionType_SelectedIndexChanged;
            rdoManual.CheckedChanged += rdoManual_CheckedChanged;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { cmbConnectionType, rdoAll, rdoManual, lstConnections, btnOk, btnCancel });
            Text = "Connection Repeater";
            ClientSize = new System.Drawing.Size(384, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += ConnectionRepeaterSettingsForm_Load;
        }

        private class ConnectionItem
        {
            public ConnectionItem(Connection connection)
            {
                Id = connection.Id;
                Title = connection.Title;
            }

            public Guid Id { get; }

            public string Title { get; }

            public override string ToString()
            {
                return Title;
            }
        }
    }
}
