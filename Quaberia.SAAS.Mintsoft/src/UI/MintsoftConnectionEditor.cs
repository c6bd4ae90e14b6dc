/*
 * Windows Forms control that edits a MintsoftConnection. Setting Connection copies its username,
 * password, API key and expiry into text boxes, and reading it writes the edited username and
 * password back onto the same object. The API key and expiry are shown read-only, in a group that
 * the Load handler reveals only when both are present.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.Mintsoft.UI
{
	public class MintsoftConnectionEditor : UserControl, IConnectionEditor
	{
		private const string DateFormat = "dd/MM/yyyy HH:mm:ss";

		private MintsoftConnection _connection;

		private IContainer components;
		private TextBox tbUsername;
		private Label lblUsername;
		private TextBox tbPassword;
		private Label lblPassword;
		private GroupBox gbLogin;
		private GroupBox gbAuthentication;
		private TextBox tbExpiryDate;
		private TextBox tbAPIKey;
		private Label lblExpiryDate;
		private Label lblAPIKey;

		public Connection Connection
		{
			// Returns null if no connection was assigned, and copies back only the username and
			// password.
			get
			{
				if (_connection != null)
				{
					_connection.Username = tbUsername.Text;
					_connection.Password = tbPassword.Text;
				}
				return _connection;
			}
			set
			{
				if (value is MintsoftConnection)
				{
					_connection = value as MintsoftConnection;
					tbUsername.Text = _connection.Username;
					tbPassword.Text = _connection.Password;
					tbAPIKey.Text = _connection.APIKey;
					// A null ExpiryDate leaves the expiry box with its previous text.
					if (_connection.ExpiryDate.HasValue)
						tbExpiryDate.Text = _connection.ExpiryDate.Value.ToString(DateFormat);
				}
				else
				{
					throw new NotSupportedException("Only a MintsoftConnection can be used with the MintsoftConnectionEditor");
				}
			}
		}

		public string Message
		{
			get
			{
				return "Enter your Mintsoft OSM Username and Password.";
			}
		}

		public Bitmap Logo { get; }

		public MintsoftConnectionEditor()
		{
			InitializeComponent();
		}

		private void MintsoftConnectionEditor_Load(object sender, EventArgs e)
		{
			// This runs only on Load, so a Connection assigned afterwards does not change the
			// visibility.
			gbAuthentication.Visible = _connection != null
									&& !string.IsNullOrEmpty(_connection.APIKey)
									&& _connection.ExpiryDate.HasValue;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tbUsername = new TextBox();
			lblUsername = new Label();
			tbPassword = new TextBox();
			lblPassword = new Label();
			gbLogin = new GroupBox();
			gbAuthentication = new GroupBox();
			tbExpiryDate = new TextBox();
			tbAPIKey = new TextBox();
			lblExpiryDate = new Label();
			lblAPIKey = new Label();
			gbLogin.SuspendLayout();
			gbAuthentication.SuspendLayout();
			SuspendLayout();
			// 
			// tbUsername
			// 
			tbUsername.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbUsername.Location = new Point(109, 34);
			tbUsername.Margin = new Padding(4);
			tbUsername.Name = "tbUsername";
			tbUsername.Size = new Size(410, 22);
			tbUsername.TabIndex = 3;
			// 
			// lblUsername
			// 
			lblUsername.AutoSize = true;
			lblUsername.Location = new Point(13, 37);
			lblUsername.Margin = new Padding(4, 0, 4, 0);
			lblUsername.Name = "lblUsername";
			lblUsername.Size = new Size(70, 16);
			lblUsername.TabIndex = 2;
			lblUsername.Text = "Username";
			// 
			// tbPassword
			// 
			tbPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbPassword.Location = new Point(109, 64);
			tbPassword.Margin = new Padding(4);
			tbPassword.Name = "tbPassword";
			tbPassword.Size = new Size(410, 22);
			tbPassword.TabIndex = 5;
			tbPassword.UseSystemPasswordChar = true;
			// 
			// lblPassword
			// 
			lblPassword.AutoSize = true;
			lblPassword.Location = new Point(13, 67);
			lblPassword.Margin = new Padding(4, 0, 4, 0);
			lblPassword.Name = "lblPassword";
			lblPassword.Size = new Size(67, 16);
			lblPassword.TabIndex = 4;
			lblPassword.Text = "Password";
			// 
			// gbLogin
			// 
			gbLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbLogin.Controls.Add(tbPassword);
			gbLogin.Controls.Add(tbUsername);
			gbLogin.Controls.Add(lblPassword);
			gbLogin.Controls.Add(lblUsername);
			gbLogin.Location = new Point(14, 12);
			gbLogin.Name = "gbLogin";
			gbLogin.Size = new Size(535, 112);
			gbLogin.TabIndex = 6;
			gbLogin.TabStop = false;
			gbLogin.Text = "Login";
			// 
			// gbAuthentication
			// 
			gbAuthentication.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbAuthentication.Controls.Add(tbExpiryDate);
			gbAuthentication.Controls.Add(tbAPIKey);
			gbAuthentication.Controls.Add(lblExpiryDate);
			gbAuthentication.Controls.Add(lblAPIKey);
			gbAuthentication.Location = new Point(14, 130);
			gbAuthentication.Name = "gbAuthentication";
			gbAuthentication.Size = new Size(535, 103);
			gbAuthentication.TabIndex = 7;
			gbAuthentication.TabStop = false;
			gbAuthentication.Text = "Authentication";
			gbAuthentication.Visible = false;
			// 
			// tbExpiryDate
			// 
			tbExpiryDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbExpiryDate.Enabled = false;
			tbExpiryDate.Location = new Point(109, 61);
			tbExpiryDate.Margin = new Padding(4);
			tbExpiryDate.Name = "tbExpiryDate";
			tbExpiryDate.Size = new Size(215, 22);
			tbExpiryDate.TabIndex = 9;
			// 
			// tbAPIKey
			// 
			tbAPIKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbAPIKey.Enabled = false;
			tbAPIKey.Location = new Point(109, 31);
			tbAPIKey.Margin = new Padding(4);
			tbAPIKey.Name = "tbAPIKey";
			tbAPIKey.Size = new Size(410, 22);
			tbAPIKey.TabIndex = 7;
			tbAPIKey.UseSystemPasswordChar = true;
			// 
			// lblExpiryDate
			// 
			lblExpiryDate.AutoSize = true;
			lblExpiryDate.Location = new Point(13, 64);
			lblExpiryDate.Margin = new Padding(4, 0, 4, 0);
			lblExpiryDate.Name = "lblExpiryDate";
			lblExpiryDate.Size = new Size(76, 16);
			lblExpiryDate.TabIndex = 8;
			lblExpiryDate.Text = "Expiry Date";
			// 
			// lblAPIKey
			// 
			lblAPIKey.AutoSize = true;
			lblAPIKey.Location = new Point(13, 34);
			lblAPIKey.Margin = new Padding(4, 0, 4, 0);
			lblAPIKey.Name = "lblAPIKey";
			lblAPIKey.Size = new Size(54, 16);
			lblAPIKey.TabIndex = 6;
			lblAPIKey.Text = "API Key";
			// 
			// MintsoftConnectionEditor
			// 
			AutoScaleDimensions = new SizeF(8f, 16f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gbAuthentication);
			Controls.Add(gbLogin);
			Name = "MintsoftConnectionEditor";
			Size = new Size(567, 336);
			Load += new EventHandler(MintsoftConnectionEditor_Load);
			gbLogin.ResumeLayout(false);
			gbLogin.PerformLayout();
			gbAuthentication.ResumeLayout(false);
			gbAuthentication.PerformLayout();
			ResumeLayout(false);
		}
	}
}
