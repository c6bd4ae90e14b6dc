namespace Quaberia.Ecommerce.CloudCommercePro.UI
{
    partial class CloudCommerceProConnectionEditor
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
            this.tbBrandID = new System.Windows.Forms.TextBox();
            this.lblBrandID = new System.Windows.Forms.Label();
            this.tbSecurityHash = new System.Windows.Forms.TextBox();
            this.lblSecurityHash = new System.Windows.Forms.Label();
            this.cmbEnvironment = new System.Windows.Forms.ComboBox();
            this.lblEnvironment = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbBrandID
            // 
            this.tbBrandID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBrandID.Location = new System.Drawing.Point(110, 3);
            this.tbBrandID.Name = "tbBrandID";
            this.tbBrandID.Size = new System.Drawing.Size(315, 20);
            this.tbBrandID.TabIndex = 12;
            // 
            // lblBrandID
            // 
            this.lblBrandID.AutoSize = true;
            this.lblBrandID.Location = new System.Drawing.Point(6, 6);
            this.lblBrandID.Name = "lblBrandID";
            this.lblBrandID.Size = new System.Drawing.Size(49, 13);
            this.lblBrandID.TabIndex = 11;
            this.lblBrandID.Text = "Brand ID";
            // 
            // tbSecurityHash
            // 
            this.tbSecurityHash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSecurityHash.Location = new System.Drawing.Point(110, 29);
            this.tbSecurityHash.Name = "tbSecurityHash";
            this.tbSecurityHash.Size = new System.Drawing.Size(315, 20);
            this.tbSecurityHash.TabIndex = 14;
            // 
            // lblSecurityHash
            // 
            this.lblSecurityHash.AutoSize = true;
            this.lblSecurityHash.Location = new System.Drawing.Point(6, 32);
            this.lblSecurityHash.Name = "lblSecurityHash";
            this.lblSecurityHash.Size = new System.Drawing.Size(73, 13);
            this.lblSecurityHash.TabIndex = 13;
            this.lblSecurityHash.Text = "Security Hash";
            // 
            // cmbEnvironment
            // 
            this.cmbEnvironment.FormattingEnabled = true;
            this.cmbEnvironment.Location = new System.Drawing.Point(110, 55);
            this.cmbEnvironment.Name = "cmbEnvironment";
            this.cmbEnvironment.Size = new System.Drawing.Size(121, 21);
            this.cmbEnvironment.TabIndex = 15;
            // 
            // lblEnvironment
            // 
            this.lblEnvironment.AutoSize = true;
            this.lblEnvironment.Location = new System.Drawing.Point(6, 58);
            this.lblEnvironment.Name = "lblEnvironment";
            this.lblEnvironment.Size = new System.Drawing.Size(66, 13);
            this.lblEnvironment.TabIndex = 16;
            this.lblEnvironment.Text = "Environment";
            // 
            // CloudCommerceProConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEnvironment);
            this.Controls.Add(this.cmbEnvironment);
            this.Controls.Add(this.tbSecurityHash);
            this.Controls.Add(this.lblSecurityHash);
            this.Controls.Add(this.tbBrandID);
            this.Controls.Add(this.lblBrandID);
            this.Name = "CloudCommerceProConnectionEditor";
            this.Size = new System.Drawing.Size(425, 273);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbBrandID;
        private System.Windows.Forms.Label lblBrandID;
        private System.Windows.Forms.TextBox tbSecurityHash;
        private System.Windows.Forms.Label lblSecurityHash;
        private System.Windows.Forms.ComboBox cmbEnvironment;
        private System.Windows.Forms.Label lblEnvironment;
    }
}
