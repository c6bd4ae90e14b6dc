namespace WeltaFen.SageOne.UI
{
    partial class SageOneConnectionEditor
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblAuth = new System.Windows.Forms.Label();
            this.tbAuth = new System.Windows.Forms.TextBox();
            this.lblRefresh = new System.Windows.Forms.Label();
            this.tbRefresh = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.tbExpires = new System.Windows.Forms.TextBox();
            this.lblExpires = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbBusiness = new System.Windows.Forms.ListBox();
            this.btnRefreshBusinesses = new System.Windows.Forms.Button();
            this.expiryNotificationControl = new Quaberia.Core.Connections.ExpiryNotificationControl();
            this.SuspendLayout();
            // 
            // lblAuth
            // 
            this.lblAuth.AutoSize = true;
            this.lblAuth.Location = new System.Drawing.Point(3, 10);
            this.lblAuth.Name = "lblAuth";
            this.lblAuth.Size = new System.Drawing.Size(102, 13);
            this.lblAuth.TabIndex = 0;
            this.lblAuth.Text = "Authorization Token";
            // 
            // tbAuth
            // 
            this.tbAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAuth.Enabled = false;
            this.tbAuth.Location = new System.Drawing.Point(111, 7);
            this.tbAuth.Name = "tbAuth";
            this.tbAuth.Size = new System.Drawing.Size(413, 20);
            this.tbAuth.TabIndex = 1;
            this.tbAuth.UseSystemPasswordChar = true;
            // 
            // lblRefresh
            // 
            this.lblRefresh.AutoSize = true;
            this.lblRefresh.Location = new System.Drawing.Point(3, 12);
            this.lblRefresh.Name = "lblRefresh";
            this.lblRefresh.Size = new System.Drawing.Size(78, 13);
            this.lblRefresh.TabIndex = 2;
            this.lblRefresh.Text = "Refresh Token";
            // 
            // tbRefresh
            // 
            this.tbRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRefresh.Enabled = false;
            this.tbRefresh.Location = new System.Drawing.Point(87, 9);
            this.tbRefresh.Name = "tbRefresh";
            this.tbRefresh.Size = new System.Drawing.Size(356, 20);
            this.tbRefresh.TabIndex = 3;
            this.tbRefresh.UseSystemPasswordChar = true;
            // 
            // btnLogin
            // 
            this.btnLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogin.Location = new System.Drawing.Point(449, 7);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // tbExpires
            // 
            this.tbExpires.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExpires.Enabled = false;
            this.tbExpires.Location = new System.Drawing.Point(87, 35);
            this.tbExpires.Name = "tbExpires";
            this.tbExpires.Size = new System.Drawing.Size(356, 20);
            this.tbExpires.TabIndex = 5;
            // 
            // lblExpires
            // 
            this.lblExpires.AutoSize = true;
            this.lblExpires.Location = new System.Drawing.Point(3, 38);
            this.lblExpires.Name = "lblExpires";
            this.lblExpires.Size = new System.Drawing.Size(41, 13);
            this.lblExpires.TabIndex = 6;
            this.lblExpires.Text = "Expires";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Business";
            // 
            // lbBusiness
            // 
            this.lbBusiness.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbBusiness.FormattingEnabled = true;
            this.lbBusiness.Location = new System.Drawing.Point(87, 61);
            this.lbBusiness.Name = "lbBusiness";
            this.lbBusiness.Size = new System.Drawing.Size(356, 134);
            this.lbBusiness.TabIndex = 8;
            // 
            // btnRefreshBusinesses
            // 
            this.btnRefreshBusinesses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshBusinesses.Location = new System.Drawing.Point(449, 60);
            this.btnRefreshBusinesses.Name = "btnRefreshBusinesses";
            this.btnRefreshBusinesses.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshBusinesses.TabIndex = 9;
            this.btnRefreshBusinesses.Text = "Refresh";
            this.btnRefreshBusinesses.UseVisualStyleBackColor = true;
            this.btnRefreshBusinesses.Click += new System.EventHandler(this.btnRefreshBusinesses_Click);
            // 
            // expiryNotificationControl
            // 
            this.expiryNotificationControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expiryNotificationControl.Location = new System.Drawing.Point(5, 219);
            this.expiryNotificationControl.Name = "expiryNotificationControl";
            this.expiryNotificationControl.Size = new System.Drawing.Size(521, 24);
            this.expiryNotificationControl.TabIndex = 7;
            // 
            // SageOneConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRefreshBusinesses);
            this.Controls.Add(this.lbBusiness);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.expiryNotificationControl);
            this.Controls.Add(this.lblExpires);
            this.Controls.Add(this.tbExpires);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.tbRefresh);
            this.Controls.Add(this.lblRefresh);
            this.Name = "SageOneConnectionEditor";
            this.Size = new System.Drawing.Size(527, 252);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblAuth;
        private System.Windows.Forms.TextBox tbAuth;
        private System.Windows.Forms.Label lblRefresh;
        private System.Windows.Forms.TextBox tbRefresh;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.TextBox tbExpires;
        private System.Windows.Forms.Label lblExpires;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbBusiness;
        private System.Windows.Forms.Button btnRefreshBusinesses;
        private Quaberia.Core.Connections.ExpiryNotificationControl expiryNotificationControl;
    }
}
