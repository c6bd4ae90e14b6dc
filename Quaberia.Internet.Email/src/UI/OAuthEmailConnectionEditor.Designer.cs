namespace Quaberia.Internet.Email.UI
{
    partial class OAuthEmailConnectionEditor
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
            this.components = new System.ComponentModel.Container();
            this.rbMicrosoft = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMicrosoftToken = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnMicrosoftGenerate = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rbAdvanced = new System.Windows.Forms.RadioButton();
            this.pgAdvanced = new System.Windows.Forms.PropertyGrid();
            this.txtMicrosoftUsername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbMicrosoft
            // 
            this.rbMicrosoft.AutoSize = true;
            this.rbMicrosoft.Location = new System.Drawing.Point(3, 3);
            this.rbMicrosoft.Name = "rbMicrosoft";
            this.rbMicrosoft.Size = new System.Drawing.Size(302, 17);
            this.rbMicrosoft.TabIndex = 0;
            this.rbMicrosoft.TabStop = true;
            this.rbMicrosoft.Text = "Microsoft Account (Office 365, Outlook, Hotmail, Live.com)";
            this.rbMicrosoft.UseVisualStyleBackColor = true;
            this.rbMicrosoft.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Token";
            // 
            // txtMicrosoftToken
            // 
            this.txtMicrosoftToken.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMicrosoftToken.Enabled = false;
            this.txtMicrosoftToken.Location = new System.Drawing.Point(80, 31);
            this.txtMicrosoftToken.Name = "txtMicrosoftToken";
            this.txtMicrosoftToken.Size = new System.Drawing.Size(395, 20);
            this.txtMicrosoftToken.TabIndex = 2;
            this.txtMicrosoftToken.UseSystemPasswordChar = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // btnMicrosoftGenerate
            // 
            this.btnMicrosoftGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMicrosoftGenerate.Location = new System.Drawing.Point(481, 29);
            this.btnMicrosoftGenerate.Name = "btnMicrosoftGenerate";
            this.btnMicrosoftGenerate.Size = new System.Drawing.Size(75, 23);
            this.btnMicrosoftGenerate.TabIndex = 4;
            this.btnMicrosoftGenerate.Text = "Generate";
            this.btnMicrosoftGenerate.UseVisualStyleBackColor = true;
            this.btnMicrosoftGenerate.Click += new System.EventHandler(this.btnMicrosoftGenerate_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(61, 4);
            // 
            // rbAdvanced
            // 
            this.rbAdvanced.AutoSize = true;
            this.rbAdvanced.Location = new System.Drawing.Point(3, 96);
            this.rbAdvanced.Name = "rbAdvanced";
            this.rbAdvanced.Size = new System.Drawing.Size(105, 17);
            this.rbAdvanced.TabIndex = 8;
            this.rbAdvanced.TabStop = true;
            this.rbAdvanced.Text = "Advanced Setup";
            this.rbAdvanced.UseVisualStyleBackColor = true;
            this.rbAdvanced.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // pgAdvanced
            // 
            this.pgAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pgAdvanced.Location = new System.Drawing.Point(22, 119);
            this.pgAdvanced.Name = "pgAdvanced";
            this.pgAdvanced.Size = new System.Drawing.Size(534, 202);
            this.pgAdvanced.TabIndex = 9;
            this.pgAdvanced.ToolbarVisible = false;
            // 
            // txtMicrosoftUsername
            // 
            this.txtMicrosoftUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMicrosoftUsername.Location = new System.Drawing.Point(80, 57);
            this.txtMicrosoftUsername.Name = "txtMicrosoftUsername";
            this.txtMicrosoftUsername.Size = new System.Drawing.Size(395, 20);
            this.txtMicrosoftUsername.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Username";
            // 
            // OAuthEmailConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMicrosoftUsername);
            this.Controls.Add(this.pgAdvanced);
            this.Controls.Add(this.rbAdvanced);
            this.Controls.Add(this.btnMicrosoftGenerate);
            this.Controls.Add(this.txtMicrosoftToken);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbMicrosoft);
            this.Name = "SmtpConnectionEditor";
            this.Size = new System.Drawing.Size(559, 324);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbMicrosoft;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMicrosoftToken;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button btnMicrosoftGenerate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.RadioButton rbAdvanced;
        private System.Windows.Forms.PropertyGrid pgAdvanced;
        private System.Windows.Forms.TextBox txtMicrosoftUsername;
        private System.Windows.Forms.Label label2;
    }
}
