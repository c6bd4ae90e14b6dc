/*
 * Shows the truth records of one workflow in a paged, sortable and searchable grid, and lets the
 * user edit two id fields and delete records. A caller passes a workflow id to RefreshTruthData;
 * after that, every toolbar, grid and search handler changes some shared state (page number, page
 * size, sort function and direction, search flags) and then calls LoadTruthData. LoadTruthData
 * queries RunTime.Truth, keeps the full result in _currentTruthRecords, works out the page count
 * when _setPages is set, and binds only the sorted slice for the current page. What the user may
 * do is set once from their access level for "Truth Records".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Core;
using Quaberia.Core.Objects;

namespace Quaberia.UI.Panels
{
    public partial class DataPanel : UserControl
    {
        /// <summary>
        /// Profile value that every query filters on; it stays empty until RefreshTruthData is
        /// called.
        /// </summary>
        private string _workflowId = string.Empty;
        private AccessLevel _accessLevel;
        /// <summary>
        /// Set when a search has been run, so that emptying the search box can bring back the
        /// unfiltered list.
        /// </summary>
        private bool _filtered;
        private int _currentPage = 1;
        /// <summary>
        /// Page count, recomputed only while _setPages is true and otherwise carried over from the
        /// last recount.
        /// </summary>
        private int _maxPages = 1;
        /// <summary>
        /// Tells the next LoadTruthData call to recount pages; that call clears it again.
        /// </summary>
        private bool _setPages = true;
        /// <summary>
        /// Grid column positions that are compared with DataGridView column indexes, so they must
        /// match the order in which the bound columns are generated.
        /// </summary>
        private const int IdIndex = 0;
        private const int InternalIdIndex = 2;
        private const int ExternalIdIndex = 3;
        private const int TypeIndex = 4;
        private const int CreatedIndex = 5;
        private const int ModifiedIndex = 6;
        /// <summary>
        /// Index of the column last clicked for sorting, or -1 before any header click.
        /// </summary>
        private int _sortedColumnIndex = -1;
        private Func<TruthRecord, object> _sortFunction;
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;
        /// <summary>
        /// The complete result of the last query, before sorting and paging are applied.
        /// </summary>
        private List<TruthRecord> _currentTruthRecords;

        public DataPanel()
        {
            InitializeComponent();
            // Setting the index raises SelectedIndexChanged, which runs a load with an empty
            // workflow id before _accessLevel is read below. LoadTruthData needs a selected item
            // here, or reading SelectedItem fails.
            this.cmbRecordsPerPage.SelectedIndex = 0;
            this.txtTruthSearch.ShortcutsEnabled = true;
            // Mono sizes a tool strip text box by its text, which left the page box 1 pixel wide;
            // it keeps its designed width.
            this.txtCurrentPage.TextBox.MinimumSize = new System.Drawing.Size(30, 0);
            // If there is no user manager, access falls back to Manage, which leaves every control
            // enabled.
            _accessLevel = RunTime.UserManager?.AreaAccess("Truth Records") ?? AccessLevel.Manage;
            switch (_accessLevel)
            {
                // None disables the search strip, grid, page size list and delete buttons. The
                // paging buttons are left to LoadTruthData, which skips all work at this level.
                case AccessLevel.None:
                    this.toolStrip1.Enabled = false;
                    this.dgvTruth.Enabled = false;
                    this.cmbRecordsPerPage.Enabled = false;
                    this.btnDeleteAll.Enabled = false;
                    this.btnDeleteSelected.Enabled = false;
                    break;
                // View keeps browsing and searching but blocks edits, because cells only enter
                // edit mode from code.
                case AccessLevel.View:
                    this.dgvTruth.EditMode = DataGridViewEditMode.EditProgrammatically;
                    this.btnDeleteAll.Enabled = false;
                    this.btnDeleteSelected.Enabled = false;
                    break;
            }
        }

        private void DataPanel_Load(object sender, EventArgs e)
        {
            if (RunTime.UserManager != null)
            {
	            // The result only decides whether a message is shown; the controls are already set
	            // by the constructor.
	            var (hasAccess, _, statusMessage) = RunTime.CheckUserAccess("Truth Records", AccessLevel.View, "view truth records");
	            if (!hasAccess)
	            {
	                MessageBox.Show(this, statusMessage, "No Access", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	            }
            }
        }

        /// <summary>
        /// Public entry point: a new workflow always starts on page 1 with a fresh page count. The
        /// sort column, direction and search text are kept.
        /// </summary>
        public void RefreshTruthData(string workflowId)
        {
            _workflowId = workflowId;
            _setPages = true;
            _currentPage = 1;
            LoadTruthData();
        }

        private void LoadTruthData()
        {
            try
            {
                if (_accessLevel != AccessLevel.None)
                {
                    // "All" becomes -1, which later means a single page and no Skip/Take.
                    var recordsPerPage = this.cmbRecordsPerPage.SelectedItem.ToString() == "All" ? -1 : int.Parse(this.cmbRecordsPerPage.SelectedItem.ToString());
                    if (this._currentTruthRecords != null)
                    {
                        this._currentTruthRecords.Clear();
                        this._currentTruthRecords = null;
                    }
                    this._currentTruthRecords = new List<TruthRecord>();
                    IEnumerable<TruthRecord> truthRecords = null;
                    // Every query starts from this Profile equals workflow id criterion, so
                    // results never cross workflows.
                    var truthNameValues = new List<TruthNameValueMatch>() { new TruthNameValueMatch() { Name = TruthFieldsEnum.Profile, Match = TruthValueMatchTypeEnum.Equals, Value = this._workflowId }};
                    // The filter comes from the box's current text whenever a load runs, so paging
                    // and sorting also apply any text the user has typed.
                    if (string.IsNullOrEmpty(this.txtTruthSearch.Text))
                    {
                        truthRecords = RunTime.Truth.GetTruthRecords(truthNameValues);
                        if (truthRecords != null)
                        {
                            this._currentTruthRecords.AddRange(truthRecords);
                        }
                    }
                    else
                    {
                        // Each search field is queried separately with the workflow filter, and
                        // the results are appended in turn. Each later pass removes the last
                        // criterion first, so a query never holds more than one search field. A
                        // record found by more than one field is kept once.
                        truthNameValues.Add(new TruthNameValueMatch() { Name = TruthFieldsEnum.InternalId, Match = TruthValueMatchTypeEnum.Contains, Value = this.txtTruthSearch.Text });
                        truthRecords = RunTime.Truth.GetTruthRecords(truthNameValues);
                        if (truthRecords != null)
                        {
                            this._currentTruthRecords.AddRange(truthRecords);
                        }
                        truthNameValues.RemoveAt(truthNameValues.Count - 1);
                        truthNameValues.Add(new TruthNameValueMatch() { Name = TruthFieldsEnum.ExternalId, Match = TruthValueMatchTypeEnum.Contains, Value = this.txtTruthSearch.Text });
                        truthRecords = RunTime.Truth.GetTruthRecords(truthNameValues);
                        if (truthRecords != null)
                        {
                            this._currentTruthRecords.AddRange(truthRecords);
                        }
                        truthNameValues.RemoveAt(truthNameValues.Count - 1);
                        truthNameValues.Add(new TruthNameValueMatch() { Name = TruthFieldsEnum.Collection, Match = TruthValueMatchTypeEnum.Contains, Value = this.txtTruthSearch.Text });
                        truthRecords = RunTime.Truth.GetTruthRecords(truthNameValues);
                        if (truthRecords != null)
                        {
                            this._currentTruthRecords.AddRange(truthRecords);
                        }
                        truthNameValues.RemoveAt(truthNameValues.Count - 1);
                        truthNameValues.Add(new TruthNameValueMatch() { Name = TruthFieldsEnum.Type, Match = TruthValueMatchTypeEnum.Contains, Value = this.txtTruthSearch.Text });
                        truthRecords = RunTime.Truth.GetTruthRecords(truthNameValues);
                        if (truthRecords != null)
                        {
                            this._currentTruthRecords.AddRange(truthRecords);
                        }
                        // Keeps the first record for each Id, in the order the four queries
                        // returned them.
                        this._currentTruthRecords = this._currentTruthRecords.GroupBy(r => r.Id).Select(g => g.First()).ToList();
                    }
                    if (this._setPages)
                    {
                        // Pages are rounded up. For example, 120 records at 50 per page gives 120
                        // % 50 = 20, so 120 / 50 + 1 = 3 pages, while 100 records gives exactly 2.
                        // With no records the count is 0 and the label reads "/ 0".
                        if (recordsPerPage == -1)
                        {
                            this._maxPages = 1;
                        }
                        else if (this._currentTruthRecords.Count() % recordsPerPage == 0)
                        {
                            this._maxPages = this._currentTruthRecords.Count() / recordsPerPage;
                        }
                        else
                        {
                            this._maxPages = (this._currentTruthRecords.Count() / recordsPerPage) + 1;
                        }
                        // Clamps a page left beyond the new end, for example after deleting rows
                        // from the last page. Page 1 is left as it is even when the count is 0.
                        if (this._currentPage != 1 && this._currentPage > this._maxPages)
                        {
                            this._currentPage = this._maxPages;
                        }
                        this._setPages = false;
                    }
                    // These enabled states are what stop the Previous and Next handlers from
                    // stepping past either end.
                    this.btnFirst.Enabled = this.btnPrevious.Enabled = this._currentPage > 1;
                    this.btnNext.Enabled = this.btnLast.Enabled = this._maxPages > this._currentPage;
                    this.txtCurrentPage.Text = this._currentPage.ToString();
                    // The label's Tag holds the "/ {0}" format, so the label text can be rebuilt
                    // each time.
                    this.lblTotalPages.Text = string.Format(this.lblTotalPages.Tag.ToString(), this._maxPages);

                    // Sorting runs over the whole result before paging, so page 2 continues the
                    // sorted order of page 1.
                    IEnumerable<TruthRecord> query = this._currentTruthRecords.AsEnumerable();
                    if (this._sortFunction != null)
                    {
                        if (this._sortDirection == ListSortDirection.Ascending)
                        {
                            query = query.OrderBy(this._sortFunction);
                        }
                        else
                        {
                            query = query.OrderByDescending(this._sortFunction);
                        }
                    }
                    if (recordsPerPage != -1)
                    {
                        // For example, page 3 at 50 per page skips 100 records and takes the next
                        // 50.
                        query = query.Skip((this._currentPage - 1) * recordsPerPage).Take(recordsPerPage);
                    }
                    this.dgvTruth.AutoGenerateColumns = true;
                    // The result is copied to a new list so the grid never binds to the deferred
                    // query.
                    this.dgvTruth.DataSource = query.ToList();
                    if (this.dgvTruth.Columns["Id"] != null)
                    {
                        // Id, Profile, Hash and Purge are bound but hidden. Id stays readable in
                        // the cells for deletes and updates.
                        this.dgvTruth.Columns["Id"].Visible = false;
                    }
                    if (this.dgvTruth.Columns["Profile"] != null)
                    {
                        this.dgvTruth.Columns["Profile"].Visible = false;
                    }
                    if (this.dgvTruth.Columns["Hash"] != null)
                    {
                        this.dgvTruth.Columns["Hash"].Visible = false;
                    }
                    if (this.dgvTruth.Columns["Purge"] != null)
                    {
                        this.dgvTruth.Columns["Purge"].Visible = false;
                    }
                    if (this.dgvTruth.Columns["InternalId"] != null)
                    {
                        // Only InternalId and ExternalId are made editable;
                        // dgvTruth_CellValueChanged writes those two back to the store.
                        this.dgvTruth.Columns["InternalId"].ReadOnly = false;
                    }
                    this.dgvTruth.Columns["InternalId"].FillWeight = 1;
                    if (this.dgvTruth.Columns["ExternalId"] != null)
                    {
                        this.dgvTruth.Columns["ExternalId"].ReadOnly = false;
                    }
                    this.dgvTruth.Columns["ExternalId"].FillWeight = 1;
                    if (this.dgvTruth.Columns["Type"] != null)
                    {
                        this.dgvTruth.Columns["Type"].ReadOnly = true;
                    }
                    this.dgvTruth.Columns["Type"].FillWeight = 2;
                    if (this.dgvTruth.Columns["Created"] != null)
                    {
                        this.dgvTruth.Columns["Created"].ReadOnly = true;
                    }
                    this.dgvTruth.Columns["Created"].FillWeight = 1;
                    if (this.dgvTruth.Columns["Modified"] != null)
                    {
                        this.dgvTruth.Columns["Modified"].ReadOnly = true;
                    }
                    this.dgvTruth.Columns["Modified"].FillWeight = 1;
                    if (this.dgvTruth.Columns["Collection"] != null)
                    {
                        this.dgvTruth.Columns["Collection"].ReadOnly = true;
                    }
                    this.dgvTruth.Columns["Collection"].FillWeight = 1;
                    // The glyph is set after binding so the header shows the current direction;
                    // dgvTruth_ColumnHeaderMouseClick reads it to decide whether to flip.
                    if (this._sortedColumnIndex >= 0)
                    {
                        this.dgvTruth.Columns[this._sortedColumnIndex].HeaderCell.SortGlyphDirection = this._sortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while querying or binding leaves an empty grid instead of the
                // previous page.
                Console.WriteLine(ex.StackTrace);
                this.dgvTruth.DataSource = null;
            }
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            this._currentPage = 1;
            this.LoadTruthData();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // No bound check is needed here, because the button is only enabled when the page is
            // above 1.
            this._currentPage--;
            this.LoadTruthData();
        }

        private void txtCurrentPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the typed page through the same check as leaving the box.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                this.txtCurrentPage_Leave(null, null);
                return;
            }
            // Letters and other printable characters are rejected, while control keys such as
            // Backspace still pass.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtCurrentPage_Leave(object sender, EventArgs e)
        {
            if (int.TryParse(this.txtCurrentPage.Text, out int page))
            {
                // A page is valid from 1 up to _maxPages, and 1 is always accepted even when the
                // count is 0. For example, with 3 pages, "5" fails and the message says it must be
                // between 1 and 3.
                if (page == 1 || (page > 1 && page <= this._maxPages))
                {
                    this._currentPage = page;
                    this.LoadTruthData();
                    return;
                }
            }
            string maxPagesText = this._maxPages > 1 ? $"It must be between 1 and {this._maxPages}" : "It can only be 1";
            MessageBox.Show(this, $"'{this.txtCurrentPage.Text}' is not a valid page number. {maxPagesText}.", "Invalid Page Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // After a rejected entry the box shows the page that is actually displayed again.
            this.txtCurrentPage.Text = this._currentPage.ToString();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this._currentPage++;
            this.LoadTruthData();
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            this._currentPage = this._maxPages;
            this.LoadTruthData();
        }

        private void cmbRecordsPerPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new page size changes the page count, so the panel recounts and goes back to page
            // 1.
            this._setPages = true;
            this._currentPage = 1;
            this.LoadTruthData();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
	        // Access is checked again here because the Delete and Backspace keys in
	        // dgvTruth_KeyDown reach this handler even when the button is disabled.
	        var (hasAccess, _, statusMessage) = RunTime.CheckUserAccess("Truth Records", AccessLevel.Manage, "delete truth records");
	        if (!hasAccess)
	        {
		        MessageBox.Show(this, statusMessage, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
		        return;
	        }

            var selectedRows = this.dgvTruth.Rows.GetRowCount(DataGridViewElementStates.Selected);
            if (selectedRows > 0)
            {
                if (MessageBox.Show($"Are you sure you want to permanently delete the {selectedRows} selected row(s)?", "Quaberia Workflow", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Each selected row is deleted by the Id in column IdIndex; the selected count
                    // is read again on every pass.
                    for (int i = 0; i < this.dgvTruth.Rows.GetRowCount(DataGridViewElementStates.Selected); i++)
                    {
                        RunTime.Truth.DeleteWithId((int)this.dgvTruth.SelectedRows[i].Cells[IdIndex].Value);
                    }
                    // The current page is kept and only clamped if it now lies past the new last
                    // page.
                    this._setPages = true;
                    this.LoadTruthData();
                }
            }
            else
            {
                MessageBox.Show("There are no rows selected.", "Truth Table Viewer");
            }
        }

        private void deleteAllButton_Click(object sender, EventArgs e)
        {
	        var (hasAccess, _, statusMessage) = RunTime.CheckUserAccess("Truth Records", AccessLevel.Manage, "delete truth records");
	        if (!hasAccess)
	        {
		        MessageBox.Show(this, statusMessage, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
		        return;
	        }

            if (MessageBox.Show("Are you sure you want to permanently delete all truth records for this workflow?", "Truth Table Viewer", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Removes every record whose profile is this workflow, whatever the search or
                // page, then shows page 1.
                RunTime.Truth.DeleteWithProfile(this._workflowId);
                this._setPages = true;
                this._currentPage = 1;
                this.LoadTruthData();
            }
        }

        private void btnShowWorkingDirectory_Click(object sender, EventArgs e)
        {
            try
            {
                if (RunTime.ActiveWorkflow != null)
                {
                    if (!string.IsNullOrEmpty(RunTime.ActiveWorkflow.WorkingDirectory))
                    {
                        // Hands the folder path to the shell to open; any failure goes to the
                        // message box below. With no active workflow nothing happens.
                        Process.Start(RunTime.ActiveWorkflow.WorkingDirectory);
                    }
                    else
                    {
                        MessageBox.Show("The working directory is only created once the workflow has been saved.", "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Quaberia Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvTruth_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the two editable columns are written back, matched by position. The record is
            // found through the hidden Id cell, and a null value is stored as an empty string.
            var row = this.dgvTruth.Rows[e.RowIndex];
            switch (e.ColumnIndex)
            {
                case DataPanel.InternalIdIndex:
                    RunTime.Truth.UpdateInternalId((int)row.Cells["Id"].Value, row.Cells["InternalId"].Value == null ? string.Empty : row.Cells["InternalId"].Value.ToString());
                    break;
                case DataPanel.ExternalIdIndex:
                    RunTime.Truth.UpdateExternalId((int)row.Cells["Id"].Value, row.Cells["ExternalId"].Value == null ? string.Empty : row.Cells["ExternalId"].Value.ToString());
                    break;
            }
        }

        private void dgvTruth_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in this.dgvTruth.Columns)
            {
                // Programmatic mode stops the grid from sorting on its own; header clicks are
                // handled by dgvTruth_ColumnHeaderMouseClick, and a sort glyph can still be shown.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        private void dgvTruth_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // If this is a new column being sorted, set sort direction to Ascending,
            // otherwise switch sort direction
            if (_sortedColumnIndex >= 0 && _sortedColumnIndex == e.ColumnIndex && this.dgvTruth.Columns[_sortedColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                this._sortDirection = ListSortDirection.Descending;
            }
            else
            {
                this._sortDirection = ListSortDirection.Ascending;
            }
            _sortedColumnIndex = e.ColumnIndex;
            // The sort key is picked by column name. A column not listed here keeps the previous
            // sort function while the index and glyph move to it.
            switch (this.dgvTruth.Columns[_sortedColumnIndex].Name)
            {
                case "Id":
                    this._sortFunction = a => a.Id;
                    break;
                case "Profile":
                    this._sortFunction = a => a.Profile;
                    break;
                case "InternalId":
                    this._sortFunction = a => a.InternalId;
                    break;
                case "ExternalId":
                    this._sortFunction = a => a.ExternalId;
                    break;
                case "Hash":
                    this._sortFunction = a => a.Hash;
                    break;
                case "Created":
                    this._sortFunction = a => a.Created;
                    break;
                case "Modified":
                    this._sortFunction = a => a.Modified;
                    break;
                case "Purge":
                    this._sortFunction = a => a.Purge;
                    break;
                case "Collection":
                    this._sortFunction = a => a.Collection;
                    break;
                case "Type":
                    this._sortFunction = a => a.Type;
                    break;
            }
            this.LoadTruthData();
        }

        private void dgvTruth_KeyDown(object sender, KeyEventArgs e)
        {
            // While a cell is being edited, Delete and Backspace edit its text instead of deleting
            // rows.
            if (this.dgvTruth.IsCurrentCellInEditMode)
            {
                return;
            }
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Runs the same access check and confirmation as the Delete button.
                this.deleteButton_Click(null, null);
                e.Handled = true;
            }
        }

        private void txtTruthSearch_TextChanged(object sender, EventArgs e)
        {
            // Typing only enables the buttons; the search runs on Enter or the search button.
            if (!string.IsNullOrEmpty(this.txtTruthSearch.Text))
            {
                this.UpdateSearchButtonEnabledStatus(true);
                return;
            }
            // An emptied box reloads the full list only after a search has been run. Otherwise the
            // grid already shows everything.
            if (this._filtered)
            {
                this._setPages = true;
                this._filtered = false;
                this.LoadTruthData();
            }
            this.UpdateSearchButtonEnabledStatus(false);
        }

        private void UpdateSearchButtonEnabledStatus(bool enabled)
        {
            this.btnClearTruthSearch.Enabled = this.btnTruthSearch.Enabled = enabled;
        }

        private void btnTruthSearch_Click(object sender, EventArgs e)
        {
            this._filtered = true;
            this._setPages = true;
            // The buttons stay disabled while the queries run, so a second click can't start
            // another search.
            this.UpdateSearchButtonEnabledStatus(false);
            this.LoadTruthData();
            this.UpdateSearchButtonEnabledStatus(true);
        }

        private void btnClearTruthSearch_Click(object sender, EventArgs e)
        {
            // _filtered is cleared before the text, so the TextChanged raised by the next line
            // does not start a second load.
            this._filtered = false;
            this._setPages = true;
            this.txtTruthSearch.Text = string.Empty;
            this.UpdateSearchButtonEnabledStatus(false);
            this.LoadTruthData();
        }

        private void txtTruthSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the search even when the box is empty, which reloads the full list with a
            // fresh page count.
            if (e.KeyChar == '\r')
            {
                this.btnTruthSearch_Click(sender, e);
                e.Handled = true;
            }
        }
    }
}
