using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.UI
{
    /// <summary>
    /// Drop-down list of the options that TOptionProvider reads through the connection (cached by
    /// DynamicOptionManager; Refresh reads them again). Clicking a row takes its first column as
    /// the value and closes the drop-down.
    /// </summary>
    public class DynamicOptionSelector<TOptionProvider, TConnection> : UserControl
        where TOptionProvider : IDynamicOptionProvider<TConnection>, new()
        where TConnection : Connection
    {
        private readonly IWindowsFormsEditorService _editorService;
        private readonly TConnection _connection;
        private readonly DataGridView _dgvOptions;
        private readonly Label _lblError;

        public DynamicOptionSelector(IWindowsFormsEditorService editorService, TConnection connection)
        {
            _editorService = editorService;
            _connection = connection;

            _dgvOptions = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _dgvOptions.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0)
                {
                    Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, _dgvOptions.Rows[e.RowIndex].Cells[0].Value?.ToString());
                    _editorService.CloseDropDown();
                }
            };
            _lblError = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.Red, Visible = false };
            var btnRefresh = new Button { Text = "&Refresh", Dock = DockStyle.Bottom };
            btnRefresh.Click += (s, e) => LoadOptions(true);

            Controls.Add(_dgvOptions);
            Controls.Add(_lblError);
            Controls.Add(btnRefresh);
            Size = new Size(350, 250);
            LoadOptions(false);
        }

        /// <summary>
        /// The chosen option; the current value's row is selected when the list opens.
        /// </summary>
        public QuaberiaObject Value { get; set; }

        private void LoadOptions(bool refresh)
        {
            try
            {
                var optionProvider = new TOptionProvider();
                _dgvOptions.DataSource = refresh
                    ? DynamicOptionManager.Instance.RefreshOptions(optionProvider, _connection)
                    : DynamicOptionManager.Instance.GetOptions(optionProvider, _connection);
                _lblError.Visible = false;
            }
            catch (Exception ex)
            {
                _lblError.Text = ex.Message;
                _lblError.Visible = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _dgvOptions.ClearSelection();
            foreach (DataGridViewRow row in _dgvOptions.Rows)
            {
                if (Value != null && Equals(row.Cells[0].Value?.ToString(), Value.Value?.ToString()))
                {
                    row.Selected = true;
                    _dgvOptions.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
        }
    }
}
