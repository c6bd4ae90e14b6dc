/*
 * Provides a modal dialog that edits a filter, meaning an AND/OR operator plus an ordered list of
 * items, each either a condition or a nested filter. The grid is rebuilt from
 * QuaberiaSageIntacctFilter.FilterItems after every add, edit or delete, and each row's Tag holds
 * its item so the handlers can map a selected row back to the list. Editing a condition opens the
 * condition editor. Editing a nested filter opens another instance of this form, offset from this
 * one. Snapshots of the operator and items, taken at construction, are compared against the
 * current filter when the user cancels, and the filter is restored from them if the user confirms.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quaberia.Core.Extensions;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Model;
using Quaberia.ERP.SageIntacct.Properties;

namespace Quaberia.ERP.SageIntacct.UI
{
    public class QuaberiaSageIntacctFilterEditorForm : Form
    {
        #region Properties

        /// <summary>
        /// The filter being edited, read by the caller after ShowDialog returns. Its FilterItems is
        /// the same list object the caller passed in, so adds, edits and deletes change that list
        /// directly.
        /// </summary>
        public QuaberiaSageIntacctFilter QuaberiaSageIntacctFilter { get; private set; }

        #endregion

        #region Fields

        /// <summary>
        /// True from construction until the end of Load, so that filling and selecting the operator
        /// combo box does not write back into the filter.
        /// </summary>
        private bool _isLoading;
        private readonly OperatorType _originalOperator;
        /// <summary>
        /// Snapshot taken with Clone before any editing, used on cancel both to detect changes and
        /// to restore the filter.
        /// </summary>
        private readonly List<QuaberiaSageIntacctFilterItem> _originalQuaberiaSageIntacctFilterItems;

        private IContainer components;
        private Button btnAddFilterItem;
        private Button btnEditFilterItem;
        private Button btnDeleteFilterItem;
        private Button btnCancel;
        private Button btnOK;
        private DataGridView dgvFilter;
        private ComboBox cmbOperator;
        private Label lblOperator;
        private Button btnAddFilter;
        private DataGridViewImageColumn colType;
        private DataGridViewTextBoxColumn colExpression;

        #endregion

        #region Constructors

        public QuaberiaSageIntacctFilterEditorForm(OperatorType @operator, List<QuaberiaSageIntacctFilterItem> quaberiaSageIntacctFilterItems)
        {
            _isLoading = true;
            InitializeComponent();
            _originalOperator = @operator.Clone();
            _originalQuaberiaSageIntacctFilterItems = quaberiaSageIntacctFilterItems.Clone();
            QuaberiaSageIntacctFilter = new QuaberiaSageIntacctFilter(@operator) { FilterItems = quaberiaSageIntacctFilterItems };
        }

        /// <summary>
        /// Same as the first constructor, but places the dialog at screen point (x, y). Nested
        /// filter editors are opened this way.
        /// </summary>
        public QuaberiaSageIntacctFilterEditorForm(OperatorType @operator, List<QuaberiaSageIntacctFilterItem> quaberiaSageIntacctFilterItems, int x, int y)
        {
            _isLoading = true;
            InitializeComponent();
            // This must come after InitializeComponent, because that method sets StartPosition to
            // CenterParent.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(x, y);
            _originalOperator = @operator.Clone();
            _originalQuaberiaSageIntacctFilterItems = quaberiaSageIntacctFilterItems.Clone();
            QuaberiaSageIntacctFilter = new QuaberiaSageIntacctFilter(@operator) { FilterItems = quaberiaSageIntacctFilterItems };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the combo box to anonymous Name/Value pairs and fills the grid. _isLoading is
        /// cleared only at the end, so SelectedIndexChanged events raised here are ignored.
        /// </summary>
        private void QuaberiaSageIntacctFilterEditorForm_Load(object sender, System.EventArgs e)
        {
            SetToolTip("Add filter item", btnAddFilterItem);
            SetToolTip("Add filter", btnAddFilter);
            SetToolTip("Edit filter item", btnEditFilterItem);
            SetToolTip("Delete filter item", btnDeleteFilterItem);
            cmbOperator.DataSource = new List<dynamic>
            {
                new { Name = "AND (&&)", Value = OperatorType.And },
                new { Name = "OR (||)", Value = OperatorType.Or }
            };
            cmbOperator.DisplayMember = "Name";
            cmbOperator.ValueMember = "Value";
            // Only OperatorType.Or selects the second entry. Any other operator value shows AND.
            cmbOperator.SelectedIndex = QuaberiaSageIntacctFilter.Operator == OperatorType.Or ? 1 : 0;
            RefreshDataGridView();
            ToggleButtons();
            _isLoading = false;
        }

        /// <summary>
        /// DialogResult is Cancel when the dialog is closed with the Cancel button, Esc
        /// (CancelButton) or the close box. A prompt appears only if the operator or the items
        /// differ from the snapshot.
        /// </summary>
        private void QuaberiaSageIntacctFilterEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                var temp = new QuaberiaSageIntacctFilter(_originalOperator) { FilterItems = _originalQuaberiaSageIntacctFilterItems };
                if (_originalOperator != QuaberiaSageIntacctFilter.Operator || !QuaberiaSageIntacctFilter.Equals(temp))
                {
                    e.Cancel = MessageBox.Show("Are you sure you want to cancel and lose your changes?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                    // Answering No keeps the dialog open with the edits intact.
                    if (e.Cancel)
                    {
                        return;
                    }
                    QuaberiaSageIntacctFilter = new QuaberiaSageIntacctFilter(_originalOperator) { FilterItems = _originalQuaberiaSageIntacctFilterItems };
                }
            }
        }

        private void cmbOperator_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_isLoading)
            {
                // Reads the anonymous item's Value through reflection, converts it to text, and
                // parses it back. For example, "OR (||)" gives OperatorType.Or, then "Or", then
                // OperatorType.Or.
                QuaberiaSageIntacctFilter.Operator = (OperatorType)System.Enum.Parse(typeof(OperatorType), cmbOperator.SelectedItem.GetType().GetProperty("Value").GetValue(cmbOperator.SelectedItem).ToString());
            }
        }

        /// <summary>
        /// Opens the editor on a fresh condition item. The item is appended and selected only if
        /// that editor returned OK.
        /// </summary>
        private void btnAddFilterItem_Click(object sender, System.EventArgs e)
        {
            var (success, item) = EditQuaberiaSageIntacctFilterItem(new QuaberiaSageIntacctFilterItem { Type = QuaberiaSageIntacctFilterItemType.Condition });
            if (!success)
            {
                return;
            }
            QuaberiaSageIntacctFilter.FilterItems.Add(item);
            RefreshDataGridView();
            ForceSetDataGridViewSelectedRow(item);
        }

        private void btnAddFilter_Click(object sender, System.EventArgs e)
        {
            var (success, item) = EditQuaberiaSageIntacctFilterItem(new QuaberiaSageIntacctFilterItem { Type = QuaberiaSageIntacctFilterItemType.Filter });
            if (!success)
            {
                return;
            }
            QuaberiaSageIntacctFilter.FilterItems.Add(item);
            RefreshDataGridView();
            ForceSetDataGridViewSelectedRow(item);
        }

        /// <summary>
        /// Edits a clone of the selected item, so cancelling the sub-dialog leaves the original
        /// untouched. On OK, the result replaces the original at the index found before editing,
        /// which keeps the list order.
        /// </summary>
        private void btnEditFilterItem_Click(object sender, System.EventArgs e)
        {
            if (dgvFilter.SelectedRows.Count <= 0)
            {
                return;
            }
            var originalItem = (QuaberiaSageIntacctFilterItem)dgvFilter.SelectedRows[0].Tag;
            var originalItemIndex = QuaberiaSageIntacctFilter.FilterItems.IndexOf(originalItem);
            var (success, item) = EditQuaberiaSageIntacctFilterItem(originalItem.Clone());
            if (!success)
            {
                return;
            }
            QuaberiaSageIntacctFilter.FilterItems.RemoveAt(originalItemIndex);
            QuaberiaSageIntacctFilter.FilterItems.Insert(originalItemIndex, item);
            RefreshDataGridView();
            ForceSetDataGridViewSelectedRow(item);
        }

        /// <summary>
        /// After confirmation, removes the selected row's item, rebuilds the grid, clears every
        /// selection, and then re-evaluates the Edit and Delete buttons.
        /// </summary>
        private void btnDeleteFilterItem_Click(object sender, System.EventArgs e)
        {
            if (dgvFilter.SelectedRows.Count <= 0)
            {
                return;
            }
            if (MessageBox.Show("Are you sure you want to delete this filter item?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            var originalItem = (QuaberiaSageIntacctFilterItem)dgvFilter.SelectedRows[0].Tag;
            var originalItemIndex = QuaberiaSageIntacctFilter.FilterItems.IndexOf(originalItem);
            QuaberiaSageIntacctFilter.FilterItems.RemoveAt(originalItemIndex);
            RefreshDataGridView();
            ForceSetDataGridViewSelectedRow(null);
            ToggleButtons();
        }

        /// <summary>
        /// Builds a new context menu on each right-click, reusing the button handlers. Edit and
        /// Delete are enabled only while a row is selected.
        /// </summary>
        private void dgvFilter_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            var cms = new ContextMenuStrip();
            cms.Items.Add("Add").Click += btnAddFilterItem_Click;
            cms.Items.Add("Add Filter").Click += btnAddFilter_Click;
            var edit = cms.Items.Add("Edit");
            edit.Enabled = dgvFilter.SelectedRows.Count > 0;
            edit.Click += btnEditFilterItem_Click;
            var delete = cms.Items.Add("Delete");
            delete.Enabled = edit.Enabled;
            delete.Click += btnDeleteFilterItem_Click;
            cms.Show(dgvFilter, e.X, e.Y);
        }

        /// <summary>
        /// Selects the row under the cursor, if there is one, and then runs Edit. A double-click on
        /// empty grid space therefore edits whichever row was already selected, or does nothing if
        /// none is.
        /// </summary>
        private void dgvFilter_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var hitTest = dgvFilter.HitTest(e.X, e.Y);
            if (hitTest.RowIndex >= 0)
            {
                dgvFilter.Rows[hitTest.RowIndex].Selected = true;
            }
            btnEditFilterItem_Click(null, null);
        }

        private void dgvFilter_SelectionChanged(object sender, System.EventArgs e)
        {
            ToggleButtons();
        }

        /// <summary>
        /// Nothing happens here. The button's DialogResult of OK, set in InitializeComponent,
        /// closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Returns success=true only when the sub-dialog ends with OK. The returned item always has
        /// the input's Type, but callers ignore it on failure. Every non-Condition type goes to a
        /// nested filter editor placed 25 pixels right of and below this form, so a parent at (100,
        /// 200) opens its child at (125, 225).
        /// </summary>
        private (bool success, QuaberiaSageIntacctFilterItem item) EditQuaberiaSageIntacctFilterItem(QuaberiaSageIntacctFilterItem input)
        {
            bool success = false;
            var output = new QuaberiaSageIntacctFilterItem { Type = input.Type };
            switch (input.Type)
            {
                case QuaberiaSageIntacctFilterItemType.Condition:
                    using (var quaberiaSageIntacctConditionEditorForm = new QuaberiaSageIntacctConditionEditorForm(input.Condition.Field, input.Condition.Comparison, input.Condition.Value))
                    {
                        if (quaberiaSageIntacctConditionEditorForm.ShowDialog() == DialogResult.OK)
                        {
                            success = true;
                            output.Condition = quaberiaSageIntacctConditionEditorForm.QuaberiaSageIntacctCondition;
                        }
                    }
                    break;
                default:
                    using (var quaberiaSageIntacctFilterEditorForm = new QuaberiaSageIntacctFilterEditorForm(input.Filter.Operator, input.Filter.FilterItems, Location.X + 25, Location.Y + 25))
                    {
                        if (quaberiaSageIntacctFilterEditorForm.ShowDialog() == DialogResult.OK)
                        {
                            success = true;
                            output.Filter = quaberiaSageIntacctFilterEditorForm.QuaberiaSageIntacctFilter;
                        }
                    }
                    break;
            }
            return (success, output);
        }

        /// <summary>
        /// Passing null deselects every row. Otherwise the first row whose Tag equals the item
        /// under == is selected, and because MultiSelect is false this replaces any earlier
        /// selection.
        /// </summary>
        private void ForceSetDataGridViewSelectedRow(QuaberiaSageIntacctFilterItem quaberiaSageIntacctFilterItem)
        {
            if (quaberiaSageIntacctFilterItem == null)
            {
                foreach (DataGridViewRow row in dgvFilter.Rows)
                {
                    row.Selected = false;
                }
                return;
            }
            foreach (DataGridViewRow row in dgvFilter.Rows)
            {
                var item = (QuaberiaSageIntacctFilterItem)row.Tag;
                if (item == quaberiaSageIntacctFilterItem)
                {
                    row.Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the grid and rebuilds one row per item in list order. The first cell shows the
        /// gear image for conditions and the filter image for anything else, and the second shows
        /// the item's ToString text.
        /// </summary>
        private void RefreshDataGridView()
        {
            dgvFilter.Rows.Clear();
            for (int i = 0; i < QuaberiaSageIntacctFilter.FilterItems.Count; i++)
            {
                var item = QuaberiaSageIntacctFilter.FilterItems[i];
                var row = new DataGridViewRow { Tag = item };
                var type = new DataGridViewImageCell
                {
                    Value = item.Type == QuaberiaSageIntacctFilterItemType.Condition
                             ? Resources.gear
                             : Resources.filter
                };
                row.Cells.Add(type);
                var expression = new DataGridViewTextBoxCell { Value = item.ToString() };
                row.Cells.Add(expression);
                dgvFilter.Rows.Add(row);
            }
        }

        /// <summary>
        /// Creates a separate ToolTip component for each button.
        /// </summary>
        private void SetToolTip(string tip, Button btn)
        {
            var toolTip = new ToolTip();
            toolTip.SetToolTip(btn, tip);
        }

        /// <summary>
        /// Edit and Delete are enabled exactly when a row is selected. This runs on Load, on every
        /// selection change, and after a delete.
        /// </summary>
        private void ToggleButtons()
        {
            btnEditFilterItem.Enabled =
                btnDeleteFilterItem.Enabled = dgvFilter.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Disposes the designer container, if there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Designer layout. Both dialog buttons carry a DialogResult, and CancelButton maps Esc to
        /// Cancel, which is what the FormClosing check depends on. The grid is read-only,
        /// single-row full-row select, with no headers or user-added rows.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(QuaberiaSageIntacctFilterEditorForm));
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            btnCancel = new Button();
            btnOK = new Button();
            dgvFilter = new DataGridView();
            colType = new DataGridViewImageColumn();
            colExpression = new DataGridViewTextBoxColumn();
            cmbOperator = new ComboBox();
            lblOperator = new Label();
            btnAddFilter = new Button();
            btnDeleteFilterItem = new Button();
            btnEditFilterItem = new Button();
            btnAddFilterItem = new Button();
            ((ISupportInitialize)dgvFilter).BeginInit();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.Location = new Point(457, 317);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOK.Location = new Point(376, 317);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 7;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // dgvFilter
            // 
            dgvFilter.AllowUserToAddRows = false;
            dgvFilter.AllowUserToDeleteRows = false;
            dgvFilter.AllowUserToResizeColumns = false;
            dgvFilter.AllowUserToResizeRows = false;
            dgvFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvFilter.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvFilter.BackgroundColor = Color.White;
            dgvFilter.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvFilter.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvFilter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvFilter.ColumnHeadersVisible = false;
            dgvFilter.Columns.AddRange(new DataGridViewColumn[] { colType, colExpression });
            dgvFilter.Location = new Point(12, 50);
            dgvFilter.MultiSelect = false;
            dgvFilter.Name = "dgvFilter";
            dgvFilter.ReadOnly = true;
            dgvFilter.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvFilter.RowHeadersVisible = false;
            dgvFilter.RowTemplate.DefaultCellStyle.Padding = new Padding(4);
            dgvFilter.ScrollBars = ScrollBars.Vertical;
            dgvFilter.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFilter.ShowCellErrors = false;
            dgvFilter.ShowCellToolTips = false;
            dgvFilter.ShowEditingIcon = false;
            dgvFilter.ShowRowErrors = false;
            dgvFilter.Size = new Size(520, 253);
            dgvFilter.TabIndex = 6;
            dgvFilter.SelectionChanged += dgvFilter_SelectionChanged;
            dgvFilter.MouseClick += dgvFilter_MouseClick;
            dgvFilter.MouseDoubleClick += dgvFilter_MouseDoubleClick;
            // 
            // colType
            // 
            colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.NullValue = resources.GetObject("dataGridViewCellStyle1.NullValue");
            dataGridViewCellStyle1.Padding = new Padding(4);
            colType.DefaultCellStyle = dataGridViewCellStyle1;
            colType.HeaderText = "Type";
            colType.Name = "colType";
            colType.ReadOnly = true;
            colType.Width = 5;
            // 
            // colExpression
            // 
            colExpression.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.Padding = new Padding(4);
            colExpression.DefaultCellStyle = dataGridViewCellStyle2;
            colExpression.HeaderText = "Expression";
            colExpression.Name = "colExpression";
            colExpression.ReadOnly = true;
            // 
            // cmbOperator
            // 
            cmbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOperator.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbOperator.FormattingEnabled = true;
            cmbOperator.Location = new Point(73, 12);
            cmbOperator.Name = "cmbOperator";
            cmbOperator.Size = new Size(141, 23);
            cmbOperator.TabIndex = 1;
            cmbOperator.SelectedIndexChanged += cmbOperator_SelectedIndexChanged;
            // 
            // lblOperator
            // 
            lblOperator.AutoSize = true;
            lblOperator.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblOperator.Location = new Point(12, 15);
            lblOperator.Name = "lblOperator";
            lblOperator.Size = new Size(55, 15);
            lblOperator.TabIndex = 0;
            lblOperator.Text = "Operator";
            // 
            // btnAddFilter
            // 
            btnAddFilter.Image = Resources.filter_add;
            btnAddFilter.Location = new Point(278, 12);
            btnAddFilter.Name = "btnAddFilter";
            btnAddFilter.Size = new Size(47, 23);
            btnAddFilter.TabIndex = 3;
            btnAddFilter.UseVisualStyleBackColor = true;
            btnAddFilter.Click += btnAddFilter_Click;
            // 
            // btnDeleteFilterItem
            // 
            btnDeleteFilterItem.Image = Resources.delete;
            btnDeleteFilterItem.Location = new Point(394, 12);
            btnDeleteFilterItem.Name = "btnDeleteFilterItem";
            btnDeleteFilterItem.Size = new Size(47, 23);
            btnDeleteFilterItem.TabIndex = 5;
            btnDeleteFilterItem.UseVisualStyleBackColor = true;
            btnDeleteFilterItem.Click += btnDeleteFilterItem_Click;
            // 
            // btnEditFilterItem
            // 
            btnEditFilterItem.Image = Resources.tool_pencil;
            btnEditFilterItem.Location = new Point(336, 12);
            btnEditFilterItem.Name = "btnEditFilterItem";
            btnEditFilterItem.Size = new Size(47, 23);
            btnEditFilterItem.TabIndex = 4;
            btnEditFilterItem.UseVisualStyleBackColor = true;
            btnEditFilterItem.Click += btnEditFilterItem_Click;
            // 
            // btnAddFilterItem
            // 
            btnAddFilterItem.Image = Resources.@add;
            btnAddFilterItem.Location = new Point(220, 12);
            btnAddFilterItem.Name = "btnAddFilterItem";
            btnAddFilterItem.Size = new Size(47, 23);
            btnAddFilterItem.TabIndex = 2;
            btnAddFilterItem.UseVisualStyleBackColor = true;
            btnAddFilterItem.Click += btnAddFilterItem_Click;
            // 
            // QuaberiaSageIntacctFilterEditorForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(544, 352);
            Controls.Add(btnAddFilter);
            Controls.Add(lblOperator);
            Controls.Add(cmbOperator);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(dgvFilter);
            Controls.Add(btnDeleteFilterItem);
            Controls.Add(btnEditFilterItem);
            Controls.Add(btnAddFilterItem);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QuaberiaSageIntacctFilterEditorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Filter";
            FormClosing += QuaberiaSageIntacctFilterEditorForm_FormClosing;
            Load += QuaberiaSageIntacctFilterEditorForm_Load;
            ((ISupportInitialize)dgvFilter).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
