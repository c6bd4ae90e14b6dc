/*
 * Provides a WinForms control for editing a Campaign Monitor connection's API key. Setting
 * Connection loads the key into the text box. Reading Connection, or clicking Log In, first writes
 * the text box back into the connection. Connection must therefore be set before either is used,
 * or the null field throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Policy;
using System.Windows.Forms;
using Quaberia.Email.CampaignMonitor.Objects;

namespace Quaberia.Email.CampaignMonitor.UI
{
    public class CampaignMonitorConnectionEditor : UserControl, Core.Interfaces.IConnectionEditor
    {
		/// <summary>
		/// Holds the connection being edited; it is assigned only by the Connection setter.
		/// </summary>
		CampaignMonitorConnection _connection;

        private IContainer components;
        private Label lblApi;
        private TextBox tbApi;
        private Button btnLogin;

        public CampaignMonitorConnectionEditor()
        {
            InitializeComponent();
        }

        public Core.Connections.Connection Connection
        {
            get
            {
				// The text box is copied into the connection on every read, so unsaved edits are
				// included.
				_connection.api = tbApi.Text;
				return _connection;
            }

            set
            {
                // Any other connection type is rejected, so the editor never holds a foreign
                // connection.
                if (value is CampaignMonitorConnection)
				{
					_connection = value as CampaignMonitorConnection;
					tbApi.Text = _connection.api;
				}
				else
				{
					throw new NotSupportedException("Only a Campaign Monitor connection can be used with the Campaign Monitor editor.");
				}
            }
        }

        public string Message
        {
            get
            {
				return "Please enter your API key";
            }
        }

        public Bitmap Logo
        {
            get
            {
				return Properties.Resources.logo;
            }
        }

		private void btnLogin_Click(object sender, EventArgs e)
		{
			var statusMessage = "You have successfully connected to Campaign Monitor";
			_connection.api = tbApi.Text;

			// The out parameter replaces the initial message. Exceptions from TestConnection
			// propagate out of this handler.
			_connection.TestConnection(out statusMessage);

			MessageBox.Show(statusMessage);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label, text box and button, and wires the button's Click to btnLogin_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblApi = new System.Windows.Forms.Label();
            this.tbApi = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblApi
            // 
            this.lblApi.AutoSize = true;
            this.lblApi.Location = new System.Drawing.Point(3, 12);
            this.lblApi.Name = "lblApi";
            this.lblApi.Size = new System.Drawing.Size(45, 13);
            this.lblApi.TabIndex = 0;
            this.lblApi.Text = "API Key";
            // 
            // tbApi
            // 
            this.tbApi.Location = new System.Drawing.Point(54, 9);
            this.tbApi.Name = "tbApi";
            this.tbApi.Size = new System.Drawing.Size(342, 20);
            this.tbApi.TabIndex = 1;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(321, 35);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Log In";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // CampaignMonitorConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.tbApi);
            this.Controls.Add(this.lblApi);
            this.Name = "CampaignMonitorConnectionEditor";
            this.Size = new System.Drawing.Size(399, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
