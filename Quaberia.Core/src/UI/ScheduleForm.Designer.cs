namespace Quaberia.Core.UI
{
    partial class ScheduleForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.rbRecurring = new System.Windows.Forms.RadioButton();
            this.rbNever = new System.Windows.Forms.RadioButton();
            this.lblTopDescription = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.lblLastResult = new System.Windows.Forms.Label();
            this.txtLastResult = new System.Windows.Forms.TextBox();
            this.lblLastRunTime = new System.Windows.Forms.Label();
            this.lblNextRunTime = new System.Windows.Forms.Label();
            this.txtLastRunTime = new System.Windows.Forms.TextBox();
            this.txtNextRunTime = new System.Windows.Forms.TextBox();
            this.txtTriggers = new System.Windows.Forms.TextBox();
            this.lblTriggers = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(243, 246);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(324, 246);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnChange
            // 
            this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChange.Enabled = false;
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChange.Location = new System.Drawing.Point(312, 83);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 23);
            this.btnChange.TabIndex = 21;
            this.btnChange.Text = "Edit";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // rbRecurring
            // 
            this.rbRecurring.Location = new System.Drawing.Point(6, 33);
            this.rbRecurring.Name = "rbRecurring";
            this.rbRecurring.Size = new System.Drawing.Size(155, 24);
            this.rbRecurring.TabIndex = 19;
            this.rbRecurring.Text = "Run on a schedule";
            this.rbRecurring.CheckedChanged += new System.EventHandler(this.rbRecurring_CheckedChanged);
            // 
            // rbNever
            // 
            this.rbNever.Checked = true;
            this.rbNever.Location = new System.Drawing.Point(6, 3);
            this.rbNever.Name = "rbNever";
            this.rbNever.Size = new System.Drawing.Size(224, 24);
            this.rbNever.TabIndex = 17;
            this.rbNever.TabStop = true;
            this.rbNever.Text = "Only when Run Workflow is clicked";
            // 
            // lblTopDescription
            // 
            this.lblTopDescription.Location = new System.Drawing.Point(9, 9);
            this.lblTopDescription.Name = "lblTopDescription";
            this.lblTopDescription.Size = new System.Drawing.Size(390, 18);
            this.lblTopDescription.TabIndex = 12;
            this.lblTopDescription.Text = "Please indicate whether you would like the workflow to run automatically.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkEnabled);
            this.panel1.Controls.Add(this.lblLastResult);
            this.panel1.Controls.Add(this.txtLastResult);
            this.panel1.Controls.Add(this.lblLastRunTime);
            this.panel1.Controls.Add(this.lblNextRunTime);
            this.panel1.Controls.Add(this.txtLastRunTime);
            this.panel1.Controls.Add(this.txtNextRunTime);
            this.panel1.Controls.Add(this.txtTriggers);
            this.panel1.Controls.Add(this.lblTriggers);
            this.panel1.Controls.Add(this.rbNever);
            this.panel1.Controls.Add(this.btnChange);
            this.panel1.Controls.Add(this.rbRecurring);
            this.panel1.Location = new System.Drawing.Point(12, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(387, 210);
            this.panel1.TabIndex = 13;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Enabled = false;
            this.chkEnabled.Location = new System.Drawing.Point(25, 63);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(105, 17);
            this.chkEnabled.TabIndex = 35;
            this.chkEnabled.Text = "Enable schedule";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // lblLastResult
            // 
            this.lblLastResult.AutoSize = true;
            this.lblLastResult.Location = new System.Drawing.Point(22, 167);
            this.lblLastResult.Name = "lblLastResult";
            this.lblLastResult.Size = new System.Drawing.Size(63, 13);
            this.lblLastResult.TabIndex = 34;
            this.lblLastResult.Text = "Last Result:";
            // 
            // txtLastResult
            // 
            this.txtLastResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastResult.Enabled = false;
            this.txtLastResult.Location = new System.Drawing.Point(107, 164);
            this.txtLastResult.Name = "txtLastResult";
            this.txtLastResult.ReadOnly = true;
            this.txtLastResult.Size = new System.Drawing.Size(199, 20);
            this.txtLastResult.TabIndex = 33;
            // 
            // lblLastRunTime
            // 
            this.lblLastRunTime.AutoSize = true;
            this.lblLastRunTime.Location = new System.Drawing.Point(22, 141);
            this.lblLastRunTime.Name = "lblLastRunTime";
            this.lblLastRunTime.Size = new System.Drawing.Size(79, 13);
            this.lblLastRunTime.TabIndex = 32;
            this.lblLastRunTime.Text = "Last Run Time:";
            // 
            // lblNextRunTime
            // 
            this.lblNextRunTime.AutoSize = true;
            this.lblNextRunTime.Location = new System.Drawing.Point(22, 115);
            this.lblNextRunTime.Name = "lblNextRunTime";
            this.lblNextRunTime.Size = new System.Drawing.Size(81, 13);
            this.lblNextRunTime.TabIndex = 31;
            this.lblNextRunTime.Text = "Next Run Time:";
            // 
            // txtLastRunTime
            // 
            this.txtLastRunTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastRunTime.Enabled = false;
            this.txtLastRunTime.Location = new System.Drawing.Point(107, 138);
            this.txtLastRunTime.Name = "txtLastRunTime";
            this.txtLastRunTime.ReadOnly = true;
            this.txtLastRunTime.Size = new System.Drawing.Size(199, 20);
            this.txtLastRunTime.TabIndex = 30;
            // 
            // txtNextRunTime
            // 
            this.txtNextRunTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNextRunTime.Enabled = false;
            this.txtNextRunTime.Location = new System.Drawing.Point(107, 112);
            this.txtNextRunTime.Name = "txtNextRunTime";
            this.txtNextRunTime.ReadOnly = true;
            this.txtNextRunTime.Size = new System.Drawing.Size(199, 20);
            this.txtNextRunTime.TabIndex = 29;
            // 
            // txtTriggers
            // 
            this.txtTriggers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTriggers.Enabled = false;
            this.txtTriggers.Location = new System.Drawing.Point(107, 86);
            this.txtTriggers.Name = "txtTriggers";
            this.txtTriggers.ReadOnly = true;
            this.txtTriggers.Size = new System.Drawing.Size(199, 20);
            this.txtTriggers.TabIndex = 28;
            // 
            // lblTriggers
            // 
            this.lblTriggers.AutoSize = true;
            this.lblTriggers.Location = new System.Drawing.Point(22, 89);
            this.lblTriggers.Name = "lblTriggers";
            this.lblTriggers.Size = new System.Drawing.Size(48, 13);
            this.lblTriggers.TabIndex = 26;
            this.lblTriggers.Text = "Triggers:";
            // 
            // ScheduleForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 281);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTopDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule Settings";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ScheduleForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ScheduleForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTopDescription;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.RadioButton rbRecurring;
        private System.Windows.Forms.RadioButton rbNever;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblLastResult;
        private System.Windows.Forms.TextBox txtLastResult;
        private System.Windows.Forms.Label lblLastRunTime;
        private System.Windows.Forms.Label lblNextRunTime;
        private System.Windows.Forms.TextBox txtLastRunTime;
        private System.Windows.Forms.TextBox txtNextRunTime;
        private System.Windows.Forms.TextBox txtTriggers;
        private System.Windows.Forms.Label lblTriggers;
        private System.Windows.Forms.CheckBox chkEnabled;
    }
}
