using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Internet.Email.Objects.IntegrationReporting;

namespace Quaberia.Internet.Email.UI {
    /// <summary>
    /// Edits the conditions of a report file, one row per condition: the field it tests, the
    /// function, the value and the operator joining it to the next row.
    /// </summary>
    public class IntegrationReportConditionsForm : Form {
        const int FieldColumnIndex = 0;
        const int FunctionColumnIndex = 1;
        const int ValueColumnIndex = 2;
        const int OperatorColumnIndex = 3;
        readonly DataGridView dgvConditions;
        readonly DataGridViewComboBoxColumn FieldColumn;

        /// <summary>
        /// The fields a condition can test; set before Conditions, whose field names must be among them.
        /// </summary>
        public List<Field> Fields {
            set {
                FieldColumn.Items.Clear();
                FieldColumn.Items.AddRange(value.Select(f => (object)f.Name).ToArray());
            }
        }

        public List<Condition> Conditions {
            get {
                return dgvConditions.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => new Condition {
                    FieldName = (string)row.Cells[FieldColumnIndex].Value,
                    Function = (Function)row.Cells[FunctionColumnIndex].Value,
                    Value = (row.Cells[ValueColumnIndex].Value ?? string.Empty).ToString(),
                    Operator = (Operator)row.Cells[OperatorColumnIndex].Value
                }).ToList();
            }

            set {
                dgvConditions.Rows.Clear();
                foreach (var condition in value) {
                    dgvConditions.Rows.Add(condition.FieldName, condition.Function, condition.Value, condition.Operator);
                }
            }
        }

        public IntegrationReportConditionsForm() {
            Text = "Conditions";
            Width = 640;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;

            FieldColumn = new DataGridViewComboBoxColumn { HeaderText = "Field", Width = 160 };
            dgvConditions = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, EditMode = DataGridViewEditMode.EditOnEnter };
            dgvConditions.Columns.AddRange(new DataGridViewColumn[] {
                FieldColumn,
                new DataGridViewComboBoxColumn { HeaderText = "Function", Width = 200, ValueType = typeof(Function), DataSource = Enum.GetValues(typeof(Function)) },
                new DataGridViewTextBoxColumn { HeaderText = "Value", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill },
                new DataGridViewComboBoxColumn { HeaderText = "Operator", Width = 70, ValueType = typeof(Operator), DataSource = Enum.GetValues(typeof(Operator)) }
            });
            // New rows start as "equal to", joined to the next row with "and".
            dgvConditions.DefaultValuesNeeded += (s, e) => {
                e.Row.Cells[FunctionColumnIndex].Value = Function.Equal;
                e.Row.Cells[OperatorColumnIndex].Value = Operator.And;
            };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "Ok", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(dgvConditions);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
