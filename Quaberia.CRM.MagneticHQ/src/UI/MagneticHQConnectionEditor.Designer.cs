namespace Quaberia.CRM.MagneticHQ.UI {
    partial class MagneticHQConnectionEditor {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblApiToken = new System.Windows.Forms.Label();
            this.tbApiToken = new System.Windows.Forms.TextBox();
            this.btnGetApiToken = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblApiToken
            // 
            this.lblApiToken.AutoSize = true;
            this.lblApiToken.Location = new System.Drawing.Point(3, 6);
            this.lblApiToken.Name = "lblApiToken";
            this.lblApiToken.Size = new System.Drawing.Size(58, 13);
            this.lblApiToken.TabIndex = 0;
            this.lblApiToken.Text = "API Token";
            // 
            // tbApiToken
            // 
            this.tbApiToken.Location = new System.Drawing.Point(67, 3);
            this.tbApiToken.Name = "tbApiToken";
            this.tbApiToken.Size = new System.Drawing.Size(308, 20);
            this.tbApiToken.TabIndex = 1;
            this.tbApiToken.TextChanged += new System.EventHandler(this.tbApiToken_TextChanged);
            // 
            // btnGetApiToken
            // 
            this.btnGetApiToken.Location = new System.Drawing.Point(67, 29);
            this.btnGetApiToken.Name = "btnGetApiToken";
            this.btnGetApiToken.Size = new System.Drawing.Size(92, 23);
            this.btnGetApiToken.TabIndex = 2;
            this.btnGetApiToken.Text = "Get API Token";
            this.btnGetApiToken.UseVisualStyleBackColor = true;
            this.btnGetApiToken.Click += new System.EventHandler(this.btnGetToken_Click);
            // 
            // MagneticHQConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnGetApiToken);
            this.Controls.Add(this.tbApiToken);
            this.Controls.Add(this.lblApiToken);
            this.Name = "MagneticHQConnectionEditor";
            this.Size = new System.Drawing.Size(378, 287);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private System.Windows.Forms.Label lblApiToken;
        private System.Windows.Forms.TextBox tbApiToken;
        private System.Windows.Forms.Button btnGetApiToken;
    }
}
