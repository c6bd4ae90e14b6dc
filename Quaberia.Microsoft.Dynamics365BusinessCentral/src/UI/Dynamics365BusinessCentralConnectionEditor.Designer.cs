namespace Quaberia.Microsoft.Dynamics365BusinessCentral.UI
{
    partial class Dynamics365BusinessCentralConnectionEditor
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
            this.components = new System.ComponentModel.Container();
            this.btnGenerateToken = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbEnvironment = new System.Windows.Forms.ComboBox();
            this.btnRefreshEnvironments = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRefreshCompanies = new System.Windows.Forms.Button();
            this.lbxCompany = new System.Windows.Forms.ListBox();
            this.txtRefreshToken = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // btnGenerateToken
            // 
            this.btnGenerateToken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerateToken.Location = new System.Drawing.Point(298, 3);
            this.btnGenerateToken.Name = "btnGenerateToken";
            this.btnGenerateToken.Size = new System.Drawing.Size(75, 23);
            this.btnGenerateToken.TabIndex = 1;
            this.btnGenerateToken.Text = "Generate";
            this.btnGenerateToken.UseVisualStyleBackColor = true;
            this.btnGenerateToken.Click += new System.EventHandler(this.btnGenerateToken_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Token";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Environment";
            // 
            // cmbEnvironment
            // 
            this.cmbEnvironment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbEnvironment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEnvironment.FormattingEnabled = true;
            this.cmbEnvironment.Location = new System.Drawing.Point(75, 32);
            this.cmbEnvironment.Name = "cmbEnvironment";
            this.cmbEnvironment.Size = new System.Drawing.Size(217, 21);
            this.cmbEnvironment.TabIndex = 3;
            this.cmbEnvironment.SelectedIndexChanged += new System.EventHandler(this.cmbEnvironment_SelectedIndexChanged);
            // 
            // btnRefreshEnvironments
            // 
            this.btnRefreshEnvironments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshEnvironments.Location = new System.Drawing.Point(298, 31);
            this.btnRefreshEnvironments.Name = "btnRefreshEnvironments";
            this.btnRefreshEnvironments.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshEnvironments.TabIndex = 4;
            this.btnRefreshEnvironments.Text = "Refresh";
            this.btnRefreshEnvironments.UseVisualStyleBackColor = true;
            this.btnRefreshEnvironments.Click += new System.EventHandler(this.btnRefreshEnvironments_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Company";
            // 
            // btnRefreshCompanies
            // 
            this.btnRefreshCompanies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshCompanies.Location = new System.Drawing.Point(298, 58);
            this.btnRefreshCompanies.Name = "btnRefreshCompanies";
            this.btnRefreshCompanies.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshCompanies.TabIndex = 6;
            this.btnRefreshCompanies.Text = "Refresh";
            this.btnRefreshCompanies.UseVisualStyleBackColor = true;
            this.btnRefreshCompanies.Click += new System.EventHandler(this.btnRefreshCompanies_Click);
            // 
            // lbxCompany
            // 
            this.lbxCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxCompany.FormattingEnabled = true;
            this.lbxCompany.Location = new System.Drawing.Point(75, 59);
            this.lbxCompany.Name = "lbxCompany";
            this.lbxCompany.Size = new System.Drawing.Size(217, 147);
            this.lbxCompany.TabIndex = 5;
            // 
            // txtRefreshToken
            // 
            this.txtRefreshToken.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRefreshToken.Enabled = false;
            this.txtRefreshToken.Location = new System.Drawing.Point(75, 5);
            this.txtRefreshToken.Name = "txtRefreshToken";
            this.txtRefreshToken.Size = new System.Drawing.Size(217, 20);
            this.txtRefreshToken.TabIndex = 0;
            this.txtRefreshToken.UseSystemPasswordChar = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // Dynamics365BusinessCentralConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtRefreshToken);
            this.Controls.Add(this.lbxCompany);
            this.Controls.Add(this.btnRefreshCompanies);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnRefreshEnvironments);
            this.Controls.Add(this.cmbEnvironment);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnGenerateToken);
            this.Name = "Dynamics365BusinessCentralConnectionEditor";
            this.Size = new System.Drawing.Size(376, 211);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnGenerateToken;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbEnvironment;
        private System.Windows.Forms.Button btnRefreshEnvironments;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRefreshCompanies;
        private System.Windows.Forms.ListBox lbxCompany;
        private System.Windows.Forms.TextBox txtRefreshToken;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    }
}
