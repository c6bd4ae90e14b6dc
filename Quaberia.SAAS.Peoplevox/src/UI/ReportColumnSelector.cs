/*
 * Drop-down editor that lists a report's columns as rows with check boxes and writes the ticked
 * names into the caller's Values list. The first constructor fetches the template's columns
 * through PeoplevoxApiHelper and builds one row per column; the second only shows a message. _rows
 * keeps every row while the grid shows only the rows matching the search text, so ticks on hidden
 * rows survive filtering. An empty Values stands for every column: loading ticks all rows when
 * Values is empty or null, and leaving the control clears Values when every row is ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Helpers;

namespace Quaberia.SAAS.Peoplevox.UI
{
    public partial class ReportColumnSelector : UserControl
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Shared with the caller: the list passed in is changed in place.
        /// </summary>
        public List<string> Values { get; set; }

        private PeoplevoxConnection _connection;

        private string _template;

        /// <summary>
        /// Master list of every loaded row; the grid's Rows holds a filtered subset of these same
        /// row objects.
        /// </summary>
        private List<DataGridViewRow> _rows = new List<DataGridViewRow>();

        /// <summary>
        /// Number of rows loaded; LeaveForm compares it with _valueCount to decide whether to store
        /// names or clear Values.
        /// </summary>
        private int _columnCount;

        /// <summary>
        /// Number of rows currently ticked, counted across all of _rows.
        /// </summary>
        private int _valueCount;

        public ReportColumnSelector(System.Windows.Forms.Design.IWindowsFormsEditorService editorService, PeoplevoxConnection connection, string template, List<string> values)
        {
            InitializeComponent();

            Values = values;
            _editorService = editorService;
            _connection = connection;
            _template = template;

            LoadColumns();
        }

        /// <summary>
        /// Loads no columns, so both counts stay zero and leaving this variant clears Values.
        /// </summary>
        public ReportColumnSelector(System.Windows.Forms.Design.IWindowsFormsEditorService editorService, List<string> values, string msg)
        {
            InitializeComponent();

            Values = values;
            _editorService = editorService;
            lblMessage.Text = msg;
            lblMessage.Show();

        }

        private void LoadColumns()
        {
            if (_connection != null)
            {
                lblMessage.Hide();

                try
                {
                    QuaberiaObject columns = PeoplevoxApiHelper.GetReportColumns(_connection, _template, false);

                    // ListValue holds the column names; any other result is text describing the
                    // problem, which is shown in the label.
                    if (columns.Type == QuaberiaObjectType.ListValue)
                    {
                        foreach (string column in (List<string>)columns)
                        {
                            _columnCount++;

                            DataGridViewRow row = new DataGridViewRow();

                            DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                            textBoxCell.Value = column;

                            row.Cells.Add(textBoxCell);

                            DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();

                            if (Values != null && Values.Count > 0)
                            {
                                // A stored name matches a column either as is or with its square
                                // brackets removed, so a saved "Order Date" ticks the column
                                // "[Order Date]".
                                if (!String.IsNullOrEmpty(Values.Where(v => v.Equals(column) || v.Equals(column.Replace("[", "").Replace("]", ""))).FirstOrDefault()))
                                {
                                    checkBoxCell.Value = true;
                                    _valueCount++;
                                }
                                else
                                {
                                    checkBoxCell.Value = false;
                                }
                            }
                            else
                            {
                                // No saved selection means all columns, so each row starts ticked.
                                checkBoxCell.Value = true;
                                _valueCount++;
                            }

                            row.Cells.Add(checkBoxCell);

                            dgvReportColumns.Rows.Add(row);
                            _rows.Add(row);
                        }
                    }
                    else
                    {
                        lblMessage.Text = columns;
                        lblMessage.Show();
                    }
                }
                catch(Exception ex)
                {
                    lblMessage.Text = ex.Message;
                    lblMessage.Show();
                }
            }
            else
            {
                lblMessage.Text = "Please select a valid connection";
                lblMessage.Show();
            }
        }

        private void dgvReportColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);

            // Only clicks in the Enabled check box column change the selection.
            if (dgv.CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell))
            {
                return;
            }

            DataGridViewTextBoxCell txt = (DataGridViewTextBoxCell)dgv.Rows[dgv.CurrentRow.Index].Cells[0];
            DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgv.Rows[dgv.CurrentRow.Index].Cells[1];

            // The cell value is flipped here directly, so Values and the count are updated in the
            // same handler.
            chk.Value = !((bool)chk.Value);

            var value = (string)txt.Value;

            if ((bool)chk.Value)
            {
                Values.Add(value);
            }
            else if (!Values.Contains(value))
            {
                // When the bracketed name is not in Values, the bracket-stripped form is removed
                // instead; for example, unticking "[Qty]" removes "Qty".
                Values.Remove(value.Replace("]", "").Replace("[", ""));
            }
            else
            {
                Values.Remove(value);
            }

            // Recounted over _rows rather than the grid, so ticked rows hidden by the search still
            // count.
            _valueCount = _rows.Where(dgvr => (bool)dgvr.Cells[1].Value).Count();
        }

        private void tbSearch_KeyUp(object sender, KeyEventArgs e)
        {

            if (_rows != null)
            {
                // Case-insensitive substring match; an empty term restores every row in load
                // order.
                string searchTerm = tbSearch.Text.ToLower();

                if (!String.IsNullOrEmpty(searchTerm))
                {
                    // Rows are re-added from _rows, so each row keeps its tick state across
                    // searches.
                    dgvReportColumns.Rows.Clear();

                    foreach (DataGridViewRow dgvr in _rows)
                    {
                        if (((string)dgvr.Cells[0].Value).ToLower().Contains(searchTerm))
                        {
                            dgvReportColumns.Rows.Add(dgvr);
                        }
                    }
                }
                else
                {
                    dgvReportColumns.Rows.Clear();

                    dgvReportColumns.Rows.AddRange(_rows.ToArray());
                }
            }
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            tbSearch.Text = String.Empty;
            // Runs the filter with an empty term; the handler ignores its arguments, so nulls are
            // accepted.
            tbSearch_KeyUp(null, null);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Both counts are reset before reloading, because LoadColumns adds to them rather than
            // setting them.
            _columnCount = 0;
            _valueCount = 0;

            lblMessage.Hide();

            dgvReportColumns.Rows.Clear();
            _rows.Clear();
            LoadColumns();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAllOrClear();
        }

        private void btnClearSelection_Click(object sender, EventArgs e)
        {
            SelectAllOrClear(true);
        }

        private void SelectAllOrClear(bool clear = false)
        {
            // Clears only the grid's row highlighting; the ticks are set in the loop below.
            dgvReportColumns.ClearSelection();

            // Values is rebuilt from the rows now shown in the grid and the checked hidden rows.
            Values.Clear();

            foreach(DataGridViewRow dgvr in dgvReportColumns.Rows)
            {
                DataGridViewTextBoxCell txt = (DataGridViewTextBoxCell)dgvr.Cells[0];
                DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvr.Cells[1];

                chk.Value = !clear;

                if ((bool)chk.Value)
                {
                    Values.Add((string)txt.Value);
                }
                else Values.Remove((string)txt.Value);

                dgvReportColumns.EndEdit();
            }

            // Adds back ticked rows hidden by the search, since the clear above removed their
            // names too.
            foreach (DataGridViewRow dgvr in _rows.Where(r => !dgvReportColumns.Rows.Contains(r) && (bool)r.Cells[1].Value))
            {
                Values.Add((string)dgvr.Cells[0].Value);
            }

            // Counted over all rows, hidden ones included, as in the click handler.
            _valueCount = _rows.Where(dgvr => (bool)dgvr.Cells[1].Value).Count();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            LeaveForm();
        }

        private void ReportColumnSelector_Leave(object sender, EventArgs e)
        {
            LeaveForm();
        }

        /// <summary>
        /// Runs from both the close button and the Leave event, so it can run more than once. If
        /// some columns are unticked, each ticked row whose name is not already in Values, with or
        /// without brackets, is added. If all columns are ticked, Values is emptied to mean every
        /// column. The editor's drop-down is closed afterwards.
        /// </summary>
        private void LeaveForm()
        {
            if (_valueCount < _columnCount)
            {
                foreach (DataGridViewRow dgvr in _rows)
                {
                    if ((bool)dgvr.Cells[1].Value && !Values.Contains(dgvr.Cells[0].Value) && !Values.Contains(dgvr.Cells[0].Value.ToString().Replace("[", "").Replace("]", "")))
                    {
                        Values.Add((string)dgvr.Cells[0].Value);
                    }
                }
            }
            else
            {
                Values.Clear();
            }

            _editorService.CloseDropDown();
        }
    }
}
