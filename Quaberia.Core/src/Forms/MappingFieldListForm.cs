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
        private readonly DataGridView _dgvFields;

        public MappingFieldListForm(List<MappingField> mappingFields)
        {
            _dgvFields = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "From", HeaderText = "From" });
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "To", HeaderText = "To" });
            _dgvFields.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "Type", HeaderText = "Type", DataSource = Enum.GetValues(typeof(TypeCode)) });
            _dgvFields.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Format", HeaderText = "Format" });
            // Unbound: Mono's grid throws when a user adds a row to a bound list.
            foreach (var field in mappingFields ?? new List<MappingField>()) _dgvFields.Rows.Add(field.From, field.To, field.Type, field.Format);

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

        public List<MappingField> MappingFields => _dgvFields.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new MappingField
        {
            From = Convert.ToString(r.Cells[0].Value), To = Convert.ToString(r.Cells[1].Value), Type = r.Cells[2].Value as TypeCode? ?? TypeCode.String, Format = Convert.ToString(r.Cells[3].Value)
        }).ToList();
    }
}
