/*
 * Edits an integration report's settings in a dialog: a title and two grids of input files, one
 * for successes and one for failures, which share every event handler. The ReportSettings setter
 * fills the grids from InputFile lists while _blockChanges is set, and the getter rebuilds those
 * lists from cell values and from objects kept in cell Tags. Changing a row's format swaps its
 * data type cell between a combo list and a Configure button, and picking a data type resets the
 * row's fields to that type's defaults. Button cells open child dialogs whose results go back into
 * Tags, and a floating "..." button edits the file cell's object. Rows can be reordered by
 * dragging their headers within one grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Internet.Email.Objects.IntegrationReporting;
using Quaberia.Internet.Email.Helpers;

namespace Quaberia.Internet.Email.UI
{
    public partial class IntegrationReportForm : Form
    {
        /// <summary>
        /// Loaded once in the constructor and shared by both grids' format combo columns and by
        /// every data type lookup.
        /// </summary>
        private FileFormats _fileFormats;
        /// <summary>
        /// Set while code fills cells, so that dgvInputFiles_CellValueChanged ignores the changes
        /// those writes raise instead of rebuilding data type cells or resetting fields.
        /// </summary>
        private bool _blockChanges = false;
        /// <summary>
        /// The single "..." button for both grids. EditButtonDgv moves it into whichever grid last
        /// entered a file cell.
        /// </summary>
        private Button _btnQuaberiaObjectEditor;
        private DataGridView _editButtonDgv;
        /// <summary>
        /// Value of the current cell when its edit began. dgvInputFiles_CellValueChanged compares
        /// against it to spot an edit that was stored unchanged.
        /// </summary>
        private object _editStartValue;

        /// <summary>
        /// Column positions. They match the order in which InitializeComponent adds the columns to
        /// both grids.
        /// </summary>
        private const int FileColumnIndex = 0;
        private const int FormatColumnIndex = 1;
        private const int DataTypeColumnIndex = 2;
        private const int FieldsColumnIndex = 3;
        private const int ConditionsColumnIndex = 4;

        /// <summary>
        /// Drag state set by dgvInputFiles_MouseDown: a box of the system drag size centred on the
        /// press, the pressed row and its grid. A drag starts only once the mouse leaves the box,
        /// and a drop is accepted only in the same grid.
        /// </summary>
        private Rectangle _dragBox;
        private int _draggedRowIndex;
        private DataGridView _senderDataGrid;

        /// <summary>
        /// Each get builds a new settings object from the grids' current contents.
        /// </summary>
        public IntegrationReportSettings ReportSettings
        {
            get
            {
                return new IntegrationReportSettings
                {
                    ReportName = txtTitle.Text,
                    SuccessFiles = GetInputFiles(dgvSuccessFiles),
                    FailFiles = GetInputFiles(dgvFailFiles)
                };
            }

            // The value must not be null and must have both file lists set, since its members are
            // read without checks.
            set
            {
                txtTitle.Text = value.ReportName;

                // Old rows are dropped so that the given settings replace the grids' contents
                // rather than add to them.
                dgvSuccessFiles.Rows.Clear();
                dgvFailFiles.Rows.Clear();

                try
                {
                    // Filling cells raises CellValueChanged; with the flag set, those events leave
                    // data types and fields as loaded rather than resetting them to defaults.
                    _blockChanges = true;

                    PopulateRows(value.SuccessFiles, dgvSuccessFiles);
                    PopulateRows(value.FailFiles, dgvFailFiles);
                }
                finally
                {
                    // Cleared in finally so that user edits are handled again even if populating
                    // throws.
                    _blockChanges = false;
                }
            }
        }

        /// <summary>
        /// Setting a different grid moves the button: it is removed from the other grid's controls
        /// and added to this one, so the button is a child of one grid at a time. Setting the same
        /// grid again does nothing.
        /// </summary>
        private DataGridView EditButtonDgv
        {
            get { return _editButtonDgv; }
            set
            {
                if (value != _editButtonDgv)
                {
                    _editButtonDgv = value;

                    // Any value other than dgvSuccessFiles puts the button into dgvFailFiles.
                    if (_editButtonDgv == dgvSuccessFiles)
                    {
                        if (dgvFailFiles.Controls.Contains(_btnQuaberiaObjectEditor))
                            dgvFailFiles.Controls.Remove(_btnQuaberiaObjectEditor);

                        if (!dgvSuccessFiles.Controls.Contains(_btnQuaberiaObjectEditor))
                            dgvSuccessFiles.Controls.Add(_btnQuaberiaObjectEditor);
                    }
                    else
                    {
                        if (dgvSuccessFiles.Controls.Contains(_btnQuaberiaObjectEditor))
                            dgvSuccessFiles.Controls.Remove(_btnQuaberiaObjectEditor);

                        if (!dgvFailFiles.Controls.Contains(_btnQuaberiaObjectEditor))
                            dgvFailFiles.Controls.Add(_btnQuaberiaObjectEditor);
                    }
                }
            }
        }

        public IntegrationReportForm()
        {
            InitializeComponent();
            // Loaded before the format columns get their data source; both format columns are then
            // given this same list object.
            _fileFormats = new IntegrationReportHelper().GetFileFormats();

            ((DataGridViewComboBoxColumn)dgvSuccessFiles.Columns[FormatColumnIndex]).DataSource = _fileFormats;
            ((DataGridViewComboBoxColumn)dgvSuccessFiles.Columns[FormatColumnIndex]).DisplayMember = "Name";

            ((DataGridViewComboBoxColumn)dgvFailFiles.Columns[FormatColumnIndex]).DataSource = _fileFormats;
            ((DataGridViewComboBoxColumn)dgvFailFiles.Columns[FormatColumnIndex]).DisplayMember = "Name";

            // Small font and hidden at first. dgvInputFiles_CellEnter sizes it and shows it over
            // the file cell being entered.
            _btnQuaberiaObjectEditor = new Button()
            {
                Text = "...",
                Font = new Font("Arial", 6),
                Visible = false
            };

            _btnQuaberiaObjectEditor.Click += new EventHandler(btnQuaberiaObjectEditor_Click);

            // Mono's grid makes its new row current while its handle is created, then replaces that
            // row, and throws on the stale cell when the form's binding context reaches it, before
            // the form is shown. So the new rows are added only once the form has loaded.
            dgvSuccessFiles.AllowUserToAddRows = dgvFailFiles.AllowUserToAddRows = false;
            Load += (s, e) => dgvSuccessFiles.AllowUserToAddRows = dgvFailFiles.AllowUserToAddRows = true;

            // Mono's grid raises UserAddedRow, never DefaultValuesNeeded, when the new row is entered.
            dgvSuccessFiles.UserAddedRow += dgvInputFiles_DefaultValuesNeeded;
            dgvFailFiles.UserAddedRow += dgvInputFiles_DefaultValuesNeeded;

            // Mono's grid ends its edit and moves to its first cell whenever its binding context
            // changes, as it does when a combo cell first asks for one; so the form has one at once.
            BindingContext = new BindingContext();

            // Mono's combo editing control begins an edit at the item its list was last at, not the
            // cell's value, and the grid stores what the edit box shows whenever an edit ends, picked
            // or not; so the box is set to the cell's value, and a value stored unchanged is no change.
            dgvSuccessFiles.EditingControlShowing += dgvInputFiles_EditingControlShowing;
            dgvFailFiles.EditingControlShowing += dgvInputFiles_EditingControlShowing;
        }

        /// <summary>
        /// Adds one row per input file, in list order. The file cell shows the object's text and
        /// keeps the object itself in its Tag. The conditions cell shows a count with a plural: 0
        /// gives "0 conditions", 1 gives "1 condition", 3 gives "3 conditions".
        /// </summary>
        private void PopulateRows(List<InputFile> inputFiles, DataGridView dgv)
        {
            foreach (InputFile file in inputFiles)
            {
                int newRow = dgv.Rows.Add();

                DataGridViewRow row = dgv.Rows[newRow];

                row.Cells[FileColumnIndex].Value = file.File.ToString();
                row.Cells[FileColumnIndex].Tag = file.File;

                row.Cells[FormatColumnIndex].Value = file.Format;

                // Must follow the format assignment, since PopulateDataTypeCell reads the format
                // cell to choose the kind of data type cell.
                PopulateDataTypeCell(dgv, newRow);

                // A custom format's data type cell is a button that shows "Configure", so no data
                // type name is written into it.
                if (!file.IsCustomFileFormat)
                    row.Cells[DataTypeColumnIndex].Value = file.DataType;

                // The custom format is kept in the Tag for every row. GetInputFiles and the
                // Configure and Conditions buttons read it back from there.
                row.Cells[DataTypeColumnIndex].Tag = file.CustomFileFormat;

                row.Cells[FieldsColumnIndex].Value = "Customise";
                row.Cells[FieldsColumnIndex].Tag = file.Fields;

                row.Cells[ConditionsColumnIndex].Value = string.Format("{0} condition{1}",
                    file.Conditions.Count, file.Conditions.Count == 1 ? "" : "s");
                row.Cells[ConditionsColumnIndex].Tag = file.Conditions;
            }
        }

        /// <summary>
        /// Replaces the row's data type cell with a kind that fits the format named in its format
        /// cell. Any name but "Custom" gets a combo that lists the format's data types by name, and
        /// "Custom" gets a centred "Configure" button. If the name matches no format, the cell is
        /// left as it is. The format cell must hold a value, since ToString is called on it.
        /// </summary>
        private void PopulateDataTypeCell(DataGridView senderGrid, int row)
        {
            DataGridViewCell newCell;

            FileFormat selectedFormat = _fileFormats.GetFileFormat(senderGrid.Rows[row].Cells[FormatColumnIndex].Value.ToString());

            object existingValue = senderGrid.Rows[row].Cells[DataTypeColumnIndex].Tag;

            if (selectedFormat != null)
            {
                if (selectedFormat.Name != "Custom")
                {
                    // Mono's combo cell lists the items of its data source only with a value member.
                    newCell = new DataGridViewComboBoxCell
                    {
                        DataSource = selectedFormat.DataTypes,
                        DisplayMember = "Name",
                        ValueMember = "Name",
                    };
                }
                else
                {
                    newCell = new DataGridViewButtonCell
                    {
                        Value = "Configure",
                        Style = new DataGridViewCellStyle
                        {
                            Alignment = DataGridViewContentAlignment.MiddleCenter
                        }
                    };
                }

                // Carrying the old Tag over keeps a configured custom format when the cell is
                // rebuilt, for example when the row's format changes away and back.
                newCell.Tag = existingValue;

                // Mono's grid inserts a cell set at an index, so the old cell is removed first.
                senderGrid.Rows[row].Cells.RemoveAt(DataTypeColumnIndex);
                senderGrid.Rows[row].Cells[DataTypeColumnIndex] = newCell;
            }
        }

        /// <summary>
        /// Builds one InputFile per row in display order, so a drag reorder changes the list order.
        /// The grid's new row is skipped. Text comes from cell values, and the file object, custom
        /// format, fields and conditions are cast back out of Tags, so each Tag must hold the type
        /// that PopulateRows or dgvInputFiles_DefaultValuesNeeded put there.
        /// </summary>
        private List<InputFile> GetInputFiles(DataGridView dgv)
        {
            List<InputFile> inputFiles = new List<InputFile>();

            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (!row.IsNewRow)
                {
                    inputFiles.Add(new InputFile()
                    {
                        File = (QuaberiaObject)row.Cells[FileColumnIndex].Tag,
                        Format = row.Cells[FormatColumnIndex].Value.ToString(),
                        DataType = row.Cells[DataTypeColumnIndex].Value.ToString(),
                        CustomFileFormat = (FileFormat)row.Cells[DataTypeColumnIndex].Tag,
                        Fields = (List<Field>)row.Cells[FieldsColumnIndex].Tag,
                        Conditions = (List<Condition>)row.Cells[ConditionsColumnIndex].Tag
                    });
                }
            }

            return inputFiles;
        }

        /// <summary>
        /// Commits a change as soon as the current cell turns dirty, so a combo pick raises
        /// CellValueChanged at once rather than only when the user leaves the cell.
        /// </summary>
        private void dgvInputFiles_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView senderGrid = (DataGridView)sender;

            if (senderGrid.IsCurrentCellDirty)
                senderGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Looks for the list item whose text exactly matches the cell's formatted value. For an
        /// editing control that is not a combo the index stays -1. The start value is recorded for
        /// every edit, whatever the control.
        /// </summary>
        private void dgvInputFiles_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewCell cell = ((DataGridView)sender).CurrentCell;
            ComboBox comboBox = e.Control as ComboBox;
            int index = comboBox != null ? comboBox.FindStringExact(Convert.ToString(cell.FormattedValue)) : -1;

            _editStartValue = cell.Value;

            // A box whose list is not filled yet (a data type cell just made) already shows the cell's text.
            if (index >= 0)
                comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Keeps each row consistent after a value changes. File text is copied into the file
        /// object held in the Tag, with null becoming an empty string. A format change rebuilds the
        /// data type cell, and a data type change under a non-custom format replaces the row's
        /// fields with that type's defaults.
        /// </summary>
        private void dgvInputFiles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView senderGrid = (DataGridView)sender;

            // Mono's grid reads a new row's values as empty until the edit that adds the row has
            // ended, so a change made there is handled once the row is added, after its format
            // (which makes the row's data type cell).
            if (e.RowIndex == senderGrid.NewRowIndex && senderGrid.IsCurrentCellInEditMode && !_blockChanges)
            {
                // The queued call runs on the UI thread after the current event has returned. The
                // format column is replayed before the changed cell, so a data type change finds
                // its new cell already built.
                BeginInvoke(new Action(() =>
                {
                    // Handled even where an edit begun since, in the row's format cell, has not changed it.
                    _editStartValue = null;
                    dgvInputFiles_CellValueChanged(sender, new DataGridViewCellEventArgs(FormatColumnIndex, e.RowIndex));
                    dgvInputFiles_CellValueChanged(sender, e);
                }));
            }
            // Row index -1 is the column header row. An edit that ends on the value it began with
            // (which Mono's grid stores again) changes nothing.
            else if (e.RowIndex >= 0 && !_blockChanges && !(senderGrid.IsCurrentCellInEditMode
                && senderGrid.CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex) && Equals(senderGrid.CurrentCell.Value, _editStartValue)))
            {
                DataGridViewRow row = senderGrid.Rows[e.RowIndex];

                if (e.ColumnIndex == FileColumnIndex)
                {
                    // The object in the Tag is changed in place, so the object that GetInputFiles
                    // later returns carries the typed text.
                    if (row.Cells[FileColumnIndex].Value != null)
                        ((QuaberiaObject)row.Cells[FileColumnIndex].Tag).Value = row.Cells[FileColumnIndex].Value.ToString();
                    else
                        ((QuaberiaObject)row.Cells[FileColumnIndex].Tag).Value = string.Empty;
                }
                else if (e.ColumnIndex == FormatColumnIndex)
                {
                    // Rebuilding drops the previous data type. A combo cell is then given the
                    // first data type in its list, while a Custom row's button keeps only its
                    // "Configure" label.
                    PopulateDataTypeCell(senderGrid, e.RowIndex);

                    // The format's data type list must not be empty, since item 0 is read.
                    if (row.Cells[DataTypeColumnIndex] is DataGridViewComboBoxCell)
                        row.Cells[DataTypeColumnIndex].Value = ((DataType)((DataGridViewComboBoxCell)row.Cells[DataTypeColumnIndex]).Items[0]).Name;
                }
                else if (e.ColumnIndex == DataTypeColumnIndex)
                {
                    // Custom rows keep their fields unchanged, because the button's "Configure"
                    // label is not a data type name.
                    string formatName = row.Cells[FormatColumnIndex].Value.ToString();

                    if(formatName != "Custom")
                    {
                        // The lookup is by format name and data type name and must find a match,
                        // since DefaultFields is read from the result.
                        DataType selectedDataType = _fileFormats.GetDataType(formatName, row.Cells[DataTypeColumnIndex].Value.ToString());

                        row.Cells[FieldsColumnIndex].Tag = selectedDataType.DefaultFields;
                    }
                }
            }
        }

        /// <summary>
        /// Also handles UserAddedRow, as the constructor wires it. The flag stops these writes from
        /// running the CellValueChanged logic.
        /// </summary>
        private void dgvInputFiles_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // Every new row starts as "Quaberia XML" with its first data type. That format must be
            // present in the list.
            FileFormat xmlFormat = _fileFormats.GetFileFormat("Quaberia XML");
            DataType quaberiaDataType = xmlFormat.DataTypes.First();

            try
            {
                _blockChanges = true;

                e.Row.Cells[FileColumnIndex].Value = string.Empty;
                // The file starts as an empty static value object, which can be typed over or
                // edited through the "..." button.
                e.Row.Cells[FileColumnIndex].Tag = new QuaberiaObject(QuaberiaObjectType.StaticValue);

                e.Row.Cells[FormatColumnIndex].Value = xmlFormat.Name;

                e.Row.Cells[DataTypeColumnIndex].Value = quaberiaDataType.Name;

                e.Row.Cells[FieldsColumnIndex].Value = "Customise";
                e.Row.Cells[FieldsColumnIndex].Tag = quaberiaDataType.DefaultFields;

                // The conditions cell gets an empty list, but no count text until the Conditions
                // dialog is confirmed.
                e.Row.Cells[ConditionsColumnIndex].Tag = new List<Condition>();
            }
            finally
            {
                _blockChanges = false;
            }
        }

        /// <summary>
        /// Acts only on button cells; header indexes of -1 are ignored. The Configure, Fields and
        /// Conditions buttons each open a child dialog, and the clicked cell's Tag takes the
        /// dialog's result only when the dialog returns OK.
        /// </summary>
        private void dgvInputFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView senderGrid = (DataGridView)sender;

            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && senderGrid.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewButtonCell)
            {
                DataGridViewRow row = senderGrid.Rows[e.RowIndex];
                DataGridViewCell cell = row.Cells[e.ColumnIndex];

                if (e.ColumnIndex == DataTypeColumnIndex)
                {
                    using (IntegrationReportCustomFileFormatForm cfForm = new IntegrationReportCustomFileFormatForm())
                    {
                        // When the row has no custom format yet, the dialog keeps its own starting
                        // format.
                        if ((FileFormat)cell.Tag != null)
                            cfForm.FileFormat = (FileFormat)cell.Tag;

                        cfForm.ShowDialog(this);

                        if (cfForm.DialogResult == DialogResult.OK)
                        {
                            cell.Tag = cfForm.FileFormat;
                        }
                    }
                }
                else if (e.ColumnIndex == FieldsColumnIndex)
                {
                    using (IntegrationReportFieldsForm fieldsForm = new IntegrationReportFieldsForm())
                    {
                        fieldsForm.Fields = (List<Field>)cell.Tag;

                        fieldsForm.ShowDialog(this);

                        if (fieldsForm.DialogResult == DialogResult.OK)
                        {
                            cell.Tag = fieldsForm.Fields;
                        }
                    }
                }
                else if(e.ColumnIndex == ConditionsColumnIndex)
                {
                    // The error path comes from the first data type of the row's custom format. It
                    // stays "." when the row has no custom format or that format has no data
                    // types.
                    FileFormat rowFormat = (FileFormat)row.Cells[DataTypeColumnIndex].Tag;
                    string errorXPath = ".";

                    if(rowFormat != null)
                    {
                        DataType xPathDataType = rowFormat.DataTypes?.FirstOrDefault();

                        if(xPathDataType != null)
                        {
                            errorXPath = rowFormat.DataTypes?.FirstOrDefault()?.ErrorXPath;
                        }
                    }

                    try
                    {
                        using (IntegrationReportConditionsForm conditionsForm = new IntegrationReportConditionsForm())
                        {
                            // e.ColumnIndex - 1 is the Fields column (4 - 1 = 3). The fields are
                            // copied into a new list, so the extra field added below goes only to
                            // the dialog's copy and not to the row's stored list.
                            List<Field> fields = new List<Field>((List<Field>)row.Cells[e.ColumnIndex - 1].Tag);

                            // Only the fail grid offers the "Error XPath" field, and only when a
                            // non-empty path is known. The grids are told apart by Name.
                            if (dgvFailFiles.Name == senderGrid.Name && !string.IsNullOrEmpty(errorXPath))
                            {
                                fields.Add(new Field()
                                {
                                    Name = "Error XPath",
                                    XPath = errorXPath
                                });
                            }

                            conditionsForm.Fields = fields;
                            conditionsForm.Conditions = (List<Condition>)cell.Tag;

                            conditionsForm.ShowDialog(this);

                            if (conditionsForm.DialogResult == DialogResult.OK)
                            {
                                List<Condition> newConditions = conditionsForm.Conditions;

                                cell.Tag = newConditions;
                                // Uses the same count and plural rule as PopulateRows.
                                cell.Value = string.Format("{0} condition{1}", newConditions.Count, newConditions.Count == 1 ? "" : "s");
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // An exception from building or showing the dialog is shown in a message
                        // box instead of escaping the click handler.
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// A click on a row header (column -1) switches editing to keystroke or F2 and ends any
        /// edit, so pressing a header to select or drag a row opens no editor. The next click on a
        /// cell restores EditOnEnter and begins editing that cell.
        /// </summary>
        private void dgvInputFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView senderGrid = (DataGridView)sender;

            if (e.ColumnIndex < 0)
            {
                senderGrid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                senderGrid.EndEdit();
            }
            else if (senderGrid.EditMode != DataGridViewEditMode.EditOnEnter)
            {
                senderGrid.EditMode = DataGridViewEditMode.EditOnEnter;
                senderGrid.BeginEdit(false);
            }
        }

        private List<Field> AppendErrorXPathToFieldList(List<Field> fields, DataGridView dataGrid, DataGridViewRow row)
        {
            var newFields = fields.ToList();

            string formatName = row.Cells[FormatColumnIndex].Value.ToString();
            DataType selectedDataType = _fileFormats.GetDataType(formatName, row.Cells[DataTypeColumnIndex].Value.ToString());

            fields.Add(new Field()
            {
                Name = "Error",
                XPath = "."
            });

            return newFields;
        }

        /// <summary>
        /// Entering a file cell places the button over the cell's right end as a square of the
        /// cell's height, inside the entered grid. For example, a cell displayed from x 100 to 250
        /// at y 40, 22 high, gets a 22 by 22 button at (228, 40). Entering any other column hides
        /// the button.
        /// </summary>
        private void dgvInputFiles_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView senderDataGrid = (DataGridView)sender;

            if (e.ColumnIndex == FileColumnIndex)
            {
                Rectangle cellrec = senderDataGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

                _btnQuaberiaObjectEditor.Height = cellrec.Height;
                _btnQuaberiaObjectEditor.Width = cellrec.Height;

                _btnQuaberiaObjectEditor.Location = new Point(cellrec.Right - _btnQuaberiaObjectEditor.Width, cellrec.Y);
                _btnQuaberiaObjectEditor.Visible = true;

                EditButtonDgv = senderDataGrid;
            }
            else
            {
                _btnQuaberiaObjectEditor.Visible = false;
            }
        }

        /// <summary>
        /// Keeps a visible button on its cell while the grid scrolls, using the display rectangle
        /// of the first selected cell.
        /// </summary>
        private void dgvInputFiles_Scroll(object sender, ScrollEventArgs e)
        {
            DataGridView senderDataGrid = (DataGridView)sender;

            if (_btnQuaberiaObjectEditor != null && _btnQuaberiaObjectEditor.Visible && senderDataGrid.SelectedCells.Count > 0)
            {
                Rectangle cellrec = senderDataGrid.GetCellDisplayRectangle(senderDataGrid.SelectedCells[0].ColumnIndex,
                    senderDataGrid.SelectedCells[0].RowIndex, true);

                _btnQuaberiaObjectEditor.Location = new Point(cellrec.Right - _btnQuaberiaObjectEditor.Width, cellrec.Y);
            }
        }

        /// <summary>
        /// Opens the same editor as the "..." button. The click handler checks the selected cell of
        /// the grid that holds the button and acts only in the file column.
        /// </summary>
        private void dgvInputFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btnQuaberiaObjectEditor_Click(sender, null);
        }

        /// <summary>
        /// Opens QuaberiaObjectForm on the file object kept in the selected file cell's Tag. The
        /// grid's edit mode is saved and set to programmatic while the dialog is open. On OK the
        /// cell gets the new object's text and the object itself, and the saved edit mode is put
        /// back.
        /// </summary>
        private void btnQuaberiaObjectEditor_Click(object sender, EventArgs e)
        {
            if (EditButtonDgv != null && EditButtonDgv.SelectedCells[0] != null && EditButtonDgv.SelectedCells[0].ColumnIndex == FileColumnIndex)
            {
                EditButtonDgv.EndEdit();

                DataGridViewEditMode editMode = EditButtonDgv.EditMode;

                EditButtonDgv.EditMode = DataGridViewEditMode.EditProgrammatically;
                EditButtonDgv.BeginEdit(false);

                using (QuaberiaObjectForm<TextEditor> editForm = new QuaberiaObjectForm<TextEditor>(
                    (QuaberiaObject)EditButtonDgv.SelectedCells[FileColumnIndex].Tag))
                {
                    if (editForm.ShowDialog() == DialogResult.OK)
                    {
                        QuaberiaObject newObject = editForm.QuaberiaObject;
                        DataGridViewCell cell = EditButtonDgv.SelectedCells[FileColumnIndex];

                        // Mono's grid writes the edit box's text back when the edit ends, changed
                        // or not, and then moves on from a new row that it adds; so the edit is
                        // ended first and the new value set into the cell chosen.
                        EditButtonDgv.EndEdit();

                        cell.Value = newObject.ToString();
                        cell.Tag = newObject;

                        EditButtonDgv.EditMode = editMode;

                        // Marking the current cell dirty raises CurrentCellDirtyStateChanged,
                        // whose handler commits the cell; the second call clears the dirty flag.
                        EditButtonDgv.NotifyCurrentCellDirty(true);
                        EditButtonDgv.NotifyCurrentCellDirty(false);
                    }
                }

                // Runs validation for the form's active control after the editor closes, whether
                // or not it returned OK.
                this.Validate();
            }
        }

        /// <summary>
        /// Arms a drag only for a press on the header of an existing row, not the new row. For
        /// example, with a 4 by 4 drag size, a press at (10, 50) arms the box (8, 48, 4, 4). Any
        /// other press disarms the drag by clearing the box, the row and the grid.
        /// </summary>
        private void dgvInputFiles_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView senderGrid = ((DataGridView)sender);
            var hitTestInfo = senderGrid.HitTest(e.X, e.Y);

            if (hitTestInfo.ColumnIndex == -1 && hitTestInfo.RowIndex >= 0 && 
                hitTestInfo.RowIndex != senderGrid.NewRowIndex)
            {
                Size dragSize = SystemInformation.DragSize;

                Point dragLocation = new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2));

                _dragBox = new Rectangle(dragLocation, dragSize);
                _draggedRowIndex = hitTestInfo.RowIndex;
                _senderDataGrid = senderGrid;
            }
            else
            {
                _dragBox = Rectangle.Empty;
                _draggedRowIndex = -1;
                _senderDataGrid = null;
            }
        }

        /// <summary>
        /// Starts the drag once the left button is held and the pointer has left the armed box. The
        /// row itself is the drag data, and Move is the only effect offered. An empty box means no
        /// drag was armed.
        /// </summary>
        private void dgvInputFiles_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView senderGrid = ((DataGridView)sender);

            if ((e.Button & MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left && _dragBox != Rectangle.Empty && !_dragBox.Contains(e.X, e.Y))
            {
                senderGrid.DoDragDrop(senderGrid.Rows[_draggedRowIndex], DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Drop coordinates are on the screen, so they are converted to the grid's client area
        /// before hit testing. Move is allowed only inside the grid the drag began in, onto a
        /// different existing row that is not the new row, so rows never pass between the success
        /// and fail grids.
        /// </summary>
        private void dgvInputFiles_DragOver(object sender, DragEventArgs e)
        {
            DataGridView senderGrid = ((DataGridView)sender);
            Point clientPoint = senderGrid.PointToClient(new Point(e.X, e.Y));

            int dropRowIndex = senderGrid.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            if (_senderDataGrid == senderGrid && dropRowIndex >= 0 && dropRowIndex != _draggedRowIndex &&
                dropRowIndex != senderGrid.NewRowIndex)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Moves the row only when DragOver granted Move.
        /// </summary>
        private void dgvInputFiles_DragDrop(object sender, DragEventArgs e)
        {
            DataGridView senderGrid = ((DataGridView)sender);
            Point clientPoint = senderGrid.PointToClient(new Point(e.X, e.Y));
            int dropRowIndex = senderGrid.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            if (e.Effect == DragDropEffects.Move)
            {
                DataGridViewRow movingRow = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;

                // Removing first shifts every later row up by one before the insert. For example,
                // in rows A, B, C, dragging A onto C gives B, C, A, and dragging C onto A gives C,
                // A, B.
                senderGrid.Rows.RemoveAt(_draggedRowIndex);
                senderGrid.Rows.Insert(dropRowIndex, movingRow);
            }
        }
    }
}
