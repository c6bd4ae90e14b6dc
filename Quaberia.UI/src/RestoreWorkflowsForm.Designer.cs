namespace Quaberia.UI
{
    partial class RestoreWorkflowsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreWorkflowsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblDescription = new System.Windows.Forms.Label();
            this.gbVerify = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnVerify = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.dgvWorkflowsToRestore = new System.Windows.Forms.DataGridView();
            this.colImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.colWorkflow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbVerify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkflowsToRestore)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(17, 27);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(477, 63);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // gbVerify
            // 
            this.gbVerify.Controls.Add(this.progressBar);
            this.gbVerify.Controls.Add(this.btnVerify);
            this.gbVerify.Controls.Add(this.lblStatus);
            this.gbVerify.Controls.Add(this.lblDescription);
            this.gbVerify.Location = new System.Drawing.Point(12, 12);
            this.gbVerify.Name = "gbVerify";
            this.gbVerify.Size = new System.Drawing.Size(500, 146);
            this.gbVerify.TabIndex = 1;
            this.gbVerify.TabStop = false;
            this.gbVerify.Text = "Verify";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(20, 93);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(393, 23);
            this.progressBar.TabIndex = 3;
            // 
            // btnVerify
            // 
            this.btnVerify.Location = new System.Drawing.Point(419, 93);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(75, 23);
            this.btnVerify.TabIndex = 4;
            this.btnVerify.Text = "Verify";
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(17, 121);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(84, 15);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Ready to start.";
            this.lblStatus.Visible = false;
            // 
            // btnRestore
            // 
            this.btnRestore.Enabled = false;
            this.btnRestore.Location = new System.Drawing.Point(356, 371);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(75, 23);
            this.btnRestore.TabIndex = 7;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(437, 371);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 100;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // dgvWorkflowsToRestore
            // 
            this.dgvWorkflowsToRestore.AllowUserToAddRows = false;
            this.dgvWorkflowsToRestore.AllowUserToDeleteRows = false;
            this.dgvWorkflowsToRestore.AllowUserToOrderColumns = true;
            this.dgvWorkflowsToRestore.AllowUserToResizeColumns = false;
            this.dgvWorkflowsToRestore.AllowUserToResizeRows = false;
            this.dgvWorkflowsToRestore.BackgroundColor = System.Drawing.Color.White;
            this.dgvWorkflowsToRestore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvWorkflowsToRestore.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWorkflowsToRestore.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImg,
            this.colWorkflow});
            this.dgvWorkflowsToRestore.Enabled = false;
            this.dgvWorkflowsToRestore.Location = new System.Drawing.Point(12, 164);
            this.dgvWorkflowsToRestore.Name = "dgvWorkflowsToRestore";
            this.dgvWorkflowsToRestore.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvWorkflowsToRestore.RowHeadersVisible = false;
            this.dgvWorkflowsToRestore.RowHeadersWidth = 51;
            this.dgvWorkflowsToRestore.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvWorkflowsToRestore.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWorkflowsToRestore.ShowCellErrors = false;
            this.dgvWorkflowsToRestore.ShowEditingIcon = false;
            this.dgvWorkflowsToRestore.ShowRowErrors = false;
            this.dgvWorkflowsToRestore.Size = new System.Drawing.Size(500, 201);
            this.dgvWorkflowsToRestore.TabIndex = 6;
            this.dgvWorkflowsToRestore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvWorkflowsToRestore_MouseClick);
            // 
            // colImg
            // 
            this.colImg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = resources.GetObject("dataGridViewCellStyle9.NullValue");
            dataGridViewCellStyle9.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.colImg.DefaultCellStyle = dataGridViewCellStyle9;
            this.colImg.HeaderText = "";
            this.colImg.MinimumWidth = 6;
            this.colImg.Name = "colImg";
            this.colImg.ReadOnly = true;
            this.colImg.Width = 6;
            // 
            // colWorkflow
            // 
            this.colWorkflow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colWorkflow.HeaderText = "Workflow";
            this.colWorkflow.MinimumWidth = 6;
            this.colWorkflow.Name = "colWorkflow";
            this.colWorkflow.ReadOnly = true;
            // 
            // RestoreWorkflowsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 406);
            this.Controls.Add(this.dgvWorkflowsToRestore);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.gbVerify);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestoreWorkflowsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore Workflows";
            this.Load += new System.EventHandler(this.RestoreWorkflowsForm_Load);
            this.gbVerify.ResumeLayout(false);
            this.gbVerify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkflowsToRestore)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox gbVerify;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.DataGridView dgvWorkflowsToRestore;
        private System.Windows.Forms.DataGridViewImageColumn colImg;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWorkflow;
    }
}
