namespace Quaberia.UI
{
    partial class CommitForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCommitting = new System.Windows.Forms.Label();
            this.lbCommitLog = new System.Windows.Forms.ListBox();
            this.pbCommitProgress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblCommitting
            // 
            this.lblCommitting.AutoSize = true;
            this.lblCommitting.Location = new System.Drawing.Point(9, 9);
            this.lblCommitting.Name = "lblCommitting";
            this.lblCommitting.Size = new System.Drawing.Size(72, 13);
            this.lblCommitting.TabIndex = 0;
            this.lblCommitting.Text = "Commiting x...";
            // 
            // lbCommitLog
            // 
            this.lbCommitLog.FormattingEnabled = true;
            this.lbCommitLog.HorizontalScrollbar = true;
            this.lbCommitLog.Location = new System.Drawing.Point(12, 58);
            this.lbCommitLog.Name = "lbCommitLog";
            this.lbCommitLog.ScrollAlwaysVisible = true;
            this.lbCommitLog.Size = new System.Drawing.Size(496, 303);
            this.lbCommitLog.TabIndex = 1;
            // 
            // pbCommitProgress
            // 
            this.pbCommitProgress.Location = new System.Drawing.Point(12, 29);
            this.pbCommitProgress.Name = "pbCommitProgress";
            this.pbCommitProgress.Size = new System.Drawing.Size(496, 23);
            this.pbCommitProgress.TabIndex = 2;
            // 
            // CommitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 371);
            this.Controls.Add(this.pbCommitProgress);
            this.Controls.Add(this.lbCommitLog);
            this.Controls.Add(this.lblCommitting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommitForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Initial Commit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InitialCommitForm_FormClosing);
            this.Shown += new System.EventHandler(this.InitialCommitForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCommitting;
        private System.Windows.Forms.ListBox lbCommitLog;
        private System.Windows.Forms.ProgressBar pbCommitProgress;
    }
}
