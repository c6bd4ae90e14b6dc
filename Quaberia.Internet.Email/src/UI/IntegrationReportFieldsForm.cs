/*
 * Lets the user edit an ordered list of report fields in a grid, one row per field with name,
 * XPath, type and format. The Fields property turns Field objects into rows and back. Any row
 * state change or cell edit re-evaluates that row's format cell, which is editable only for Number
 * and DateTime types and is otherwise locked to "N/A". Rows are reordered by dragging a row
 * header: MouseDown arms the drag, MouseMove starts it, and DragOver and DragDrop accept it and
 * move the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Internet.Email.Objects.IntegrationReporting;

namespace Quaberia.Internet.Email.UI {
    public partial class IntegrationReportFieldsForm : Form {
        /// <summary>
        /// These indexes must match the order in which InitializeComponent adds the columns.
        /// </summary>
        const int NameColumnIndex = 0;
        const int XPathColumnIndex = 1;
        const int TypeColumnIndex = 2;
        const int FormatColumnIndex = 3;
        /// <summary>
        /// Rectangle.Empty here, with _draggedRowIndex at -1, means no drag is armed.
        /// </summary>
        Rectangle _dragBox;
        int _draggedRowIndex;

        public List<Field> Fields {
            get {
                var resultFields = new List<Field>();

                foreach (DataGridViewRow row in dgvFields.Rows) {
                    // Skips the grid's placeholder row for new entries.
                    if (!row.IsNewRow) {
                        var @field = new Field {
                            Name = (row.Cells[NameColumnIndex].Value ?? string.Empty).ToString(),
                            XPath = (row.Cells[XPathColumnIndex].Value ?? string.Empty).ToString(),
                            Format = (row.Cells[FormatColumnIndex].Value ?? string.Empty).ToString()
                        };

                        // The type cell holds the combo's int Value, so its string is digits such
                        // as "1", which Enum.TryParse accepts as a numeric value; an empty cell
                        // leaves Type null.
                        if (Enum.TryParse((row.Cells[TypeColumnIndex].Value ?? string.Empty).ToString(),
                            out FieldTypeEnum fieldType)) {
                            @field.Type = fieldType;
                        } else {
                            @field.Type = null;
                        }

                        resultFields.Add(@field);
                    }
                }

                return resultFields;
            }

            set {
                dgvFields.Rows.Clear();

                foreach (var @field in value) {
                    // A null Type is stored as the enum's zero value, cast to int so it matches
                    // the combo's Value member.
                    dgvFields.Rows.Add(new object[] {
                        @field.Name,
                        @field.XPath,
                        (int)@field.Type.GetValueOrDefault(),
                        @field.Format
                    });
                }
            }
        }

        public IntegrationReportFieldsForm() {
            InitializeComponent();

            FieldType.ValueType = typeof(FieldTypeEnum);
            FieldType.ValueMember = "Value";
            FieldType.DisplayMember = "Display";
            // Values are plain ints, so type cells hold ints and not enum objects.
            FieldType.DataSource = ((FieldTypeEnum[])Enum.GetValues(typeof(FieldTypeEnum)))
                .ToList()
                .Select(value => new { Display = value.ToString(), Value = (int)value })
                .ToList();
        }

        private void dgvFields_CellClick(object sender, DataGridViewCellEventArgs e) {
            var dgv = (DataGridView)sender;

            // A click on the row header switches to keystroke or F2 editing and ends any edit, so
            // selecting a row to drag does not open a cell editor.
            if (e.ColumnIndex < 0) {
                dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                dgv.EndEdit();
                return;
            }

            // A click on a cell restores edit-on-enter and opens the editor at once.
            if (dgv.EditMode != DataGridViewEditMode.EditOnEnter) {
                dgv.EditMode = DataGridViewEditMode.EditOnEnter;
                dgv.BeginEdit(false);
            }
        }

        private void UpdateFormatCellBasedOnFieldType(DataGridViewRow row) {
            if (row != null && row.Cells != null && row.Cells[TypeColumnIndex] != null && row.Cells[TypeColumnIndex].Value != null) {
                // Unboxing the stored int straight to the enum works because the enum is
                // int-based.
                var type = (FieldTypeEnum)row.Cells[TypeColumnIndex].Value;

                if (type == FieldTypeEnum.Number || type == FieldTypeEnum.DateTime) {
                    row.Cells[FormatColumnIndex].ReadOnly = false;

                    var f = row.Cells[FormatColumnIndex].Value;
                    // Clears the "N/A" left by an earlier non-formatted type, so a row switched to
                    // Number starts with an empty format.
                    if (f != null && f.ToString().Equals("N/A")) {
                        row.Cells[FormatColumnIndex].Value = string.Empty;
                    }
                } else {
                    // For the other types the getter will return "N/A" as the Format.
                    row.Cells[FormatColumnIndex].ReadOnly = true;
                    row.Cells[FormatColumnIndex].Value = "N/A";
                }
            }
        }

        private void dgvFields_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e) {
            UpdateFormatCellBasedOnFieldType(e.Row);
        }

        private void dgvFields_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex > -1) {
                var row = dgvFields.Rows[e.RowIndex];
                UpdateFormatCellBasedOnFieldType(row);
            }
        }

        private void dgvFields_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e) {
            if (e?.Row?.Cells[TypeColumnIndex] != null) {
                // New rows default to the zero enum value, as an int like the combo's values.
                e.Row.Cells[TypeColumnIndex].Value = 0;
            }
        }

        private void dgvFields_MouseDown(object sender, MouseEventArgs e) {
            var info = dgvFields.HitTest(e.X, e.Y);

            // A drag can only start from the header of an existing row.
            if (info.ColumnIndex == -1 && info.RowIndex >= 0 && info.RowIndex != dgvFields.NewRowIndex) {
                var dragSize = SystemInformation.DragSize;
                // Centres a box the size of the system drag threshold on the press point.
                var dragPoint = new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2);
                _dragBox = new Rectangle(dragPoint, dragSize);
                _draggedRowIndex = info.RowIndex;
            } else {
                _dragBox = Rectangle.Empty;
                _draggedRowIndex = -1;
            }
        }

        private void dgvFields_MouseMove(object sender, MouseEventArgs e) {
            // The drag begins only once the left button is held and the pointer leaves that box.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && _dragBox != Rectangle.Empty && !_dragBox.Contains(e.X, e.Y)) {
                dgvFields.DoDragDrop(dgvFields.Rows[_draggedRowIndex], DragDropEffects.Move);
            }
        }

        private void dgvFields_DragOver(object sender, DragEventArgs e) {
            var clientPoint = dgvFields.PointToClient(new Point(e.X, e.Y));
            var indexRow = dgvFields.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            // Moves are accepted only over another existing row.
            if (indexRow >= 0 && indexRow != _draggedRowIndex && indexRow != dgvFields.NewRowIndex) {
                e.Effect = DragDropEffects.Move;
            } else {
                e.Effect = DragDropEffects.None;
            }
        }

        private void dgvFields_DragDrop(object sender, DragEventArgs e) {
            var clientPoint = dgvFields.PointToClient(new Point(e.X, e.Y));
            var indexRow = dgvFields.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            if (e.Effect == DragDropEffects.Move) {
                var droppedRow = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
                // The target index is taken before removal, so with rows 0 to 4, dragging row 1
                // onto row 3 removes it and inserts it at 3, after the former row 3; dragging row
                // 3 onto row 1 places it before the former row 1.
                dgvFields.Rows.RemoveAt(_draggedRowIndex);
                dgvFields.Rows.Insert(indexRow, droppedRow);
            }
        }
    }
}
