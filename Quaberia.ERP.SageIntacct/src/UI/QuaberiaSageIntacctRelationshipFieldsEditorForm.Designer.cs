namespace Quaberia.ERP.SageIntacct.UI
{
    partial class QuaberiaSageIntacctRelationshipFieldsEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvRelationshipFields = new System.Windows.Forms.DataGridView();
            this.colObjectName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colExpression = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.pbSpinner = new System.Windows.Forms.PictureBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRelationshipFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRelationshipFields
            // 
            this.dgvRelationshipFields.AllowUserToAddRows = false;
            this.dgvRelationshipFields.AllowUserToDeleteRows = false;
            this.dgvRelationshipFields.AllowUserToResizeColumns = false;
            this.dgvRelationshipFields.AllowUserToResizeRows = false;
            this.dgvRelationshipFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRelationshipFields.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvRelationshipFields.BackgroundColor = System.Drawing.Color.White;
            this.dgvRelationshipFields.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvRelationshipFields.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvRelationshipFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRelationshipFields.ColumnHeadersVisible = false;
            this.dgvRelationshipFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObjectName,
            this.colField,
            this.colExpression});
            this.dgvRelationshipFields.Location = new System.Drawing.Point(12, 53);
            this.dgvRelationshipFields.Name = "dgvRelationshipFields";
            this.dgvRelationshipFields.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvRelationshipFields.RowHeadersVisible = false;
            this.dgvRelationshipFields.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4);
            this.dgvRelationshipFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvRelationshipFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRelationshipFields.ShowCellErrors = false;
            this.dgvRelationshipFields.ShowCellToolTips = false;
            this.dgvRelationshipFields.ShowEditingIcon = false;
            this.dgvRelationshipFields.ShowRowErrors = false;
            this.dgvRelationshipFields.Size = new System.Drawing.Size(520, 258);
            this.dgvRelationshipFields.TabIndex = 8;
            this.dgvRelationshipFields.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRelationshipFields_CellValueChanged);
            this.dgvRelationshipFields.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvRelationshipFields_CurrentCellDirtyStateChanged);
            // 
            // colObjectName
            // 
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(5);
            this.colObjectName.DefaultCellStyle = dataGridViewCellStyle1;
            this.colObjectName.HeaderText = "Object Name";
            this.colObjectName.Name = "colObjectName";
            // 
            // colField
            // 
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(5);
            this.colField.DefaultCellStyle = dataGridViewCellStyle2;
            this.colField.HeaderText = "Field";
            this.colField.Name = "colField";
            // 
            // colExpression
            // 
            this.colExpression.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.DarkGray;
            this.colExpression.DefaultCellStyle = dataGridViewCellStyle3;
            this.colExpression.HeaderText = "Expression";
            this.colExpression.Name = "colExpression";
            this.colExpression.ReadOnly = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(457, 317);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(376, 317);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // worker
            // 
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // pbSpinner
            // 
            this.pbSpinner.Image = global::Quaberia.ERP.SageIntacct.Properties.Resources.spinner;
            this.pbSpinner.Location = new System.Drawing.Point(186, 15);
            this.pbSpinner.Name = "pbSpinner";
            this.pbSpinner.Size = new System.Drawing.Size(24, 24);
            this.pbSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbSpinner.TabIndex = 11;
            this.pbSpinner.TabStop = false;
            this.pbSpinner.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::Quaberia.ERP.SageIntacct.Properties.Resources.refresh_update;
            this.btnRefresh.Location = new System.Drawing.Point(128, 15);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(47, 23);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = global::Quaberia.ERP.SageIntacct.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(70, 15);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(47, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::Quaberia.ERP.SageIntacct.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(12, 15);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(47, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // QuaberiaSageIntacctRelationshipFieldsEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 352);
            this.Controls.Add(this.pbSpinner);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvRelationshipFields);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuaberiaSageIntacctRelationshipFieldsEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Relationship Fields";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuaberiaSageIntacctRelationshipFieldsEditorForm_FormClosing);
            this.Load += new System.EventHandler(this.QuaberiaSageIntacctRelationshipFieldsEditorForm_Load);
            this.Shown += new System.EventHandler(this.QuaberiaSageIntacctRelationshipFieldsEditorForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuaberiaSageIntacctRelationshipFieldsEditorForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRelationshipFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.DataGridView dgvRelationshipFields;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.DataGridViewComboBoxColumn colObjectName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colField;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExpression;
        private System.Windows.Forms.PictureBox pbSpinner;
        private System.ComponentModel.BackgroundWorker worker;
    }
}
