using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Edits a list of mapping fields in a grid, one row each; the empty last row adds a field.
    /// The grid edits copies, so a cancelled dialog leaves the fields as they were.
    /// </summary>
    public class MappingFieldListForm : Form
    {
        private readonly BindingList<MappingField> _mappingFields;
        private readonly DataGridView _dgvFields;

        public MappingFieldListForm(List<MappingField> mappingFields)
        {
            _mappingFields = new BindingList<MappingField>((mappingFields ?? new List<MappingField>()).Select(f => (MappingField)f.Clone()).ToList());
            _dgvFields = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "From", HeaderText = "From" });
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "To", HeaderText = "To" });
            _dgvFields.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "Type", HeaderText = "Type", DataSource = Enum.GetValues(typeof(TypeCode)) });
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Format", HeaderText = "Format" });
            _dgvFields.DataSource = _mappingFields;

            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            btnOk.Click += (s, e) => _dgvFields.EndEdit();
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(_dgvFields);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            ClientSize = new Size(600, 400);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mapping Fields";
        }

        public List<MappingField> MappingFields => _mappingFields.ToList();
    }
}
