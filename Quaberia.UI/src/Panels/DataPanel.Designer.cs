namespace Quaberia.UI.Panels
{
    partial class DataPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvTruth = new System.Windows.Forms.DataGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnFirst = new System.Windows.Forms.ToolStripButton();
            this.btnPrevious = new System.Windows.Forms.ToolStripButton();
            this.txtCurrentPage = new System.Windows.Forms.ToolStripTextBox();
            this.lblTotalPages = new System.Windows.Forms.ToolStripLabel();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cmbRecordsPerPage = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteSelected = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteAll = new System.Windows.Forms.ToolStripButton();
            this.btnShowWorkingDirectory = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtTruthSearch = new Quaberia.Core.UI.ToolStripSpringTextBox();
            this.btnTruthSearch = new System.Windows.Forms.ToolStripButton();
            this.btnClearTruthSearch = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTruth)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTruth
            // 
            this.dgvTruth.AllowUserToAddRows = false;
            this.dgvTruth.AllowUserToDeleteRows = false;
            this.dgvTruth.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTruth.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgvTruth.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTruth.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTruth.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvTruth.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTruth.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTruth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTruth.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvTruth.Location = new System.Drawing.Point(0, 25);
            this.dgvTruth.Name = "dgvTruth";
            this.dgvTruth.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvTruth.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTruth.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTruth.ShowEditingIcon = false;
            this.dgvTruth.Size = new System.Drawing.Size(666, 381);
            this.dgvTruth.TabIndex = 8;
            this.dgvTruth.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTruth_CellValueChanged);
            this.dgvTruth.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTruth_ColumnHeaderMouseClick);
            this.dgvTruth.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvTruth_DataBindingComplete);
            this.dgvTruth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvTruth_KeyDown);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFirst,
            this.btnPrevious,
            this.txtCurrentPage,
            this.lblTotalPages,
            this.btnNext,
            this.btnLast,
            this.toolStripSeparator3,
            this.toolStripLabel3,
            this.cmbRecordsPerPage,
            this.toolStripSeparator4,
            this.btnDeleteSelected,
            this.btnDeleteAll,
            this.btnShowWorkingDirectory});
            this.toolStrip2.Location = new System.Drawing.Point(0, 406);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(666, 25);
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnFirst
            // 
            this.btnFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFirst.Enabled = false;
            this.btnFirst.Image = global::Quaberia.UI.Properties.Resources.resultset_first;
            this.btnFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(23, 22);
            this.btnFirst.Text = "First";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrevious.Enabled = false;
            this.btnPrevious.Image = global::Quaberia.UI.Properties.Resources.resultset_previous;
            this.btnPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(23, 22);
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtCurrentPage.Name = "txtCurrentPage";
            this.txtCurrentPage.Size = new System.Drawing.Size(30, 22);
            this.txtCurrentPage.Leave += new System.EventHandler(this.txtCurrentPage_Leave);
            this.txtCurrentPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurrentPage_KeyPress);
            // 
            // lblTotalPages
            // 
            this.lblTotalPages.Name = "lblTotalPages";
            this.lblTotalPages.Size = new System.Drawing.Size(30, 22);
            this.lblTotalPages.Tag = "/ {0}";
            this.lblTotalPages.Text = "/ 0";
            // 
            // btnNext
            // 
            this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNext.Enabled = false;
            this.btnNext.Image = global::Quaberia.UI.Properties.Resources.resultset_next;
            this.btnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(23, 22);
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLast.Enabled = false;
            this.btnLast.Image = global::Quaberia.UI.Properties.Resources.resultset_last;
            this.btnLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(23, 22);
            this.btnLast.Text = "Last";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(47, 22);
            this.toolStripLabel3.Text = "Results:";
            // 
            // cmbRecordsPerPage
            // 
            this.cmbRecordsPerPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRecordsPerPage.Items.AddRange(new object[] {
            "50",
            "100",
            "150",
            "200",
            "250",
            "All"});
            this.cmbRecordsPerPage.Name = "cmbRecordsPerPage";
            this.cmbRecordsPerPage.Size = new System.Drawing.Size(75, 25);
            this.cmbRecordsPerPage.SelectedIndexChanged += new System.EventHandler(this.cmbRecordsPerPage_SelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Image = global::Quaberia.UI.Properties.Resources.report_open_delete2;
            this.btnDeleteSelected.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(60, 22);
            this.btnDeleteSelected.Text = "Delete";
            this.btnDeleteSelected.ToolTipText = "Delete the selected row";
            this.btnDeleteSelected.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Image = global::Quaberia.UI.Properties.Resources.report_open_delete2;
            this.btnDeleteAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(77, 22);
            this.btnDeleteAll.Text = "Delete All";
            this.btnDeleteAll.ToolTipText = "Delete all rows";
            this.btnDeleteAll.Click += new System.EventHandler(this.deleteAllButton_Click);
            // 
            // btnShowWorkingDirectory
            // 
            this.btnShowWorkingDirectory.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnShowWorkingDirectory.Image = global::Quaberia.UI.Properties.Resources.folder_open;
            this.btnShowWorkingDirectory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowWorkingDirectory.Name = "btnShowWorkingDirectory";
            this.btnShowWorkingDirectory.Size = new System.Drawing.Size(123, 22);
            this.btnShowWorkingDirectory.Text = "Working Directory";
            this.btnShowWorkingDirectory.ToolTipText = "Open working directory";
            this.btnShowWorkingDirectory.Click += new System.EventHandler(this.btnShowWorkingDirectory_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(42, 22);
            this.toolStripLabel1.Text = "Search";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.txtTruthSearch,
            this.btnTruthSearch,
            this.btnClearTruthSearch});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(666, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStripTruthDataPanel";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(122, 22);
            this.toolStripLabel2.Text = "Truth Table";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTruthSearch
            // 
            this.txtTruthSearch.Cue = null;
            this.txtTruthSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtTruthSearch.Name = "txtTruthSearch";
            this.txtTruthSearch.Size = new System.Drawing.Size(415, 25);
            this.txtTruthSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTruthSearch_KeyPress);
            this.txtTruthSearch.TextChanged += new System.EventHandler(this.txtTruthSearch_TextChanged);
            // 
            // btnTruthSearch
            // 
            this.btnTruthSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnTruthSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTruthSearch.Enabled = false;
            this.btnTruthSearch.Image = global::Quaberia.UI.Properties.Resources.find;
            this.btnTruthSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTruthSearch.Name = "btnTruthSearch";
            this.btnTruthSearch.Size = new System.Drawing.Size(23, 22);
            this.btnTruthSearch.Text = "Clear";
            this.btnTruthSearch.ToolTipText = "Clear Search";
            this.btnTruthSearch.Click += new System.EventHandler(this.btnTruthSearch_Click);
            // 
            // btnClearTruthSearch
            // 
            this.btnClearTruthSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnClearTruthSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClearTruthSearch.Enabled = false;
            this.btnClearTruthSearch.Image = global::Quaberia.UI.Properties.Resources.find_delete2;
            this.btnClearTruthSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClearTruthSearch.Name = "btnClearTruthSearch";
            this.btnClearTruthSearch.Size = new System.Drawing.Size(23, 22);
            this.btnClearTruthSearch.Text = "Clear";
            this.btnClearTruthSearch.ToolTipText = "Clear Search";
            this.btnClearTruthSearch.Click += new System.EventHandler(this.btnClearTruthSearch_Click);
            // 
            // DataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.dgvTruth);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DataPanel";
            this.Size = new System.Drawing.Size(666, 431);
            this.Load += new System.EventHandler(this.DataPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTruth)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvTruth;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnFirst;
        private System.Windows.Forms.ToolStripButton btnPrevious;
        private System.Windows.Forms.ToolStripLabel lblTotalPages;
        private System.Windows.Forms.ToolStripButton btnNext;
        private System.Windows.Forms.ToolStripButton btnLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox cmbRecordsPerPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnDeleteSelected;
        private System.Windows.Forms.ToolStripButton btnDeleteAll;
        private System.Windows.Forms.ToolStripButton btnShowWorkingDirectory;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private Core.UI.ToolStripSpringTextBox txtTruthSearch;
        private System.Windows.Forms.ToolStripButton btnTruthSearch;
        private System.Windows.Forms.ToolStripButton btnClearTruthSearch;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox txtCurrentPage;
    }
}
