namespace Quaberia.UI
{
    partial class ExportLogsOptionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gbFormat = new System.Windows.Forms.GroupBox();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.lblFormatDescription = new System.Windows.Forms.Label();
            this.gbData = new System.Windows.Forms.GroupBox();
            this.cbLogs = new System.Windows.Forms.CheckBox();
            this.cbTasks = new System.Windows.Forms.CheckBox();
            this.cbHistory = new System.Windows.Forms.CheckBox();
            this.lblDataDescription = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbFormat.SuspendLayout();
            this.gbData.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFormat
            // 
            this.gbFormat.Controls.Add(this.cmbFormat);
            this.gbFormat.Controls.Add(this.lblFormat);
            this.gbFormat.Controls.Add(this.lblFormatDescription);
            this.gbFormat.Location = new System.Drawing.Point(12, 12);
            this.gbFormat.Name = "gbFormat";
            this.gbFormat.Size = new System.Drawing.Size(399, 107);
            this.gbFormat.TabIndex = 0;
            this.gbFormat.TabStop = false;
            this.gbFormat.Text = "Format";
            // 
            // cmbFormat
            // 
            this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Location = new System.Drawing.Point(65, 66);
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.Size = new System.Drawing.Size(179, 21);
            this.cmbFormat.TabIndex = 2;
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(20, 69);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(39, 13);
            this.lblFormat.TabIndex = 1;
            this.lblFormat.Text = "Format";
            // 
            // lblFormatDescription
            // 
            this.lblFormatDescription.Location = new System.Drawing.Point(20, 26);
            this.lblFormatDescription.Name = "lblFormatDescription";
            this.lblFormatDescription.Size = new System.Drawing.Size(373, 31);
            this.lblFormatDescription.TabIndex = 1;
            this.lblFormatDescription.Text = "Firstly, you need to select a file format for your logs to be exported in. The options are CSV or XML.";
            // 
            // gbData
            // 
            this.gbData.Controls.Add(this.cbLogs);
            this.gbData.Controls.Add(this.cbTasks);
            this.gbData.Controls.Add(this.cbHistory);
            this.gbData.Controls.Add(this.lblDataDescription);
            this.gbData.Location = new System.Drawing.Point(12, 125);
            this.gbData.Name = "gbData";
            this.gbData.Size = new System.Drawing.Size(399, 166);
            this.gbData.TabIndex = 1;
            this.gbData.TabStop = false;
            this.gbData.Text = "Data";
            // 
            // cbLogs
            // 
            this.cbLogs.AutoSize = true;
            this.cbLogs.Checked = true;
            this.cbLogs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLogs.Location = new System.Drawing.Point(23, 90);
            this.cbLogs.Name = "cbLogs";
            this.cbLogs.Size = new System.Drawing.Size(49, 17);
            this.cbLogs.TabIndex = 6;
            this.cbLogs.Text = "Logs";
            this.cbLogs.UseVisualStyleBackColor = true;
            // 
            // cbTasks
            // 
            this.cbTasks.AutoSize = true;
            this.cbTasks.Location = new System.Drawing.Point(23, 136);
            this.cbTasks.Name = "cbTasks";
            this.cbTasks.Size = new System.Drawing.Size(55, 17);
            this.cbTasks.TabIndex = 5;
            this.cbTasks.Text = "Tasks";
            this.cbTasks.UseVisualStyleBackColor = true;
            // 
            // cbHistory
            // 
            this.cbHistory.AutoSize = true;
            this.cbHistory.Location = new System.Drawing.Point(23, 113);
            this.cbHistory.Name = "cbHistory";
            this.cbHistory.Size = new System.Drawing.Size(107, 17);
            this.cbHistory.TabIndex = 4;
            this.cbHistory.Text = "Workflow HIstory";
            this.cbHistory.UseVisualStyleBackColor = true;
            // 
            // lblDataDescription
            // 
            this.lblDataDescription.Location = new System.Drawing.Point(20, 25);
            this.lblDataDescription.Name = "lblDataDescription";
            this.lblDataDescription.Size = new System.Drawing.Size(373, 60);
            this.lblDataDescription.TabIndex = 3;
            this.lblDataDescription.Text = "You will also need to select the log data you wish to export from Quaberia. \r\n\r\nPlease note, if you select more than one option your results will be exported to a .zip file.";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(255, 297);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(336, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExportLogsOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 328);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbData);
            this.Controls.Add(this.gbFormat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportLogsOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Logs Options";
            this.Load += new System.EventHandler(this.ExportLogsOptionsForm_Load);
            this.gbFormat.ResumeLayout(false);
            this.gbFormat.PerformLayout();
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbFormat;
        private System.Windows.Forms.Label lblFormatDescription;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.ComboBox cmbFormat;
        private System.Windows.Forms.GroupBox gbData;
        private System.Windows.Forms.CheckBox cbTasks;
        private System.Windows.Forms.CheckBox cbHistory;
        private System.Windows.Forms.Label lblDataDescription;
        private System.Windows.Forms.CheckBox cbLogs;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
