/*
 * Overview: A WinForms editor for an AmazonSpApiConnection that holds one refresh token per region
 * (Europe, North America, Far East). The Connection setter loads the tokens and the sandbox flag
 * into the controls. It must run before Message, Logo or any Generate button is used, since they
 * all read _connection. Each Generate button passes its region's OAuth base URL to GenerateToken,
 * which runs the browser login and fills that region's text box. The Connection getter later
 * copies the boxes back into the same connection object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Quaberia.Core.Helpers;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Core.UI;
using Quaberia.Core.Connections;
using System.Web;

namespace Quaberia.Ecommerce.AmazonSpApi.UI
{
	public class AmazonSpApiConnectionEditor : UserControl, IConnectionEditor
	{
		/// <summary>
		/// Set only by the Connection setter; the getter writes the edited values into this same
		/// instance and returns it.
		/// </summary>
		private AmazonSpApiConnection _connection;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private TextBox txtEuToken;
		private Button btnGenerateEuToken;
		private CheckBox cbUseSandbox;
		private Label lblUseSandbox;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Button btnClearEuToken;
		private TextBox txtNaToken;
		private Button btnGenerateNaToken;
		private Button btnClearNaToken;
		private Button btnClearFeToken;
		private Button btnGenerateFeToken;
		private TextBox txtFeToken;

		public AmazonSpApiConnectionEditor()
		{
			InitializeComponent();

			// The sandbox controls are hidden, but cbUseSandbox.Checked is still loaded from and
			// written back to UseSandbox, so the stored flag passes through an edit unchanged.
			lblUseSandbox.Visible = false;
			cbUseSandbox.Visible = false;
		}

		public Connection Connection
		{
			get
			{
				// The connection is rejected only when all three tokens are empty; a token for any
				// one region is enough.
				if (string.IsNullOrEmpty(txtEuToken.Text) && string.IsNullOrEmpty(txtNaToken.Text) && string.IsNullOrEmpty(txtFeToken.Text))
				{
					throw new Exception("You must log in to Amazon and generate at least one token.");
				}
				_connection.EuToken.RefreshToken = txtEuToken.Text;
				_connection.NaToken.RefreshToken = txtNaToken.Text;
				_connection.FeToken.RefreshToken = txtFeToken.Text;
				_connection.UseSandbox = cbUseSandbox.Checked;
				return _connection;
			}
			set
			{
				// Any other Connection type throws here, leaving _connection and the controls as
				// they were.
				if (value is AmazonSpApiConnection)
				{
					_connection = (AmazonSpApiConnection)value;

					txtEuToken.Text = _connection.EuToken.RefreshToken;
					txtNaToken.Text = _connection.NaToken.RefreshToken;
					txtFeToken.Text = _connection.FeToken.RefreshToken;
					cbUseSandbox.Checked = _connection.UseSandbox;
				}
				else
				{
					throw new NotSupportedException("Only an AmazonSpApiConnection can be used with the AmazonSpApiConnectionEditor");
				}
			}
		}

		public string Message
		{
			get
			{
				return "Please generate tokens by logging in to " + ConnectionHelper.GetConnectionTypeName(_connection.GetType());
			}
		}

		public Bitmap Logo
		{
			get
			{
				return _connection.Logo;
			}
		}

		private void GenerateToken(string endpoint, TextBox tokenTextBox)
		{
			try
			{
				// Clearing first means a cancelled or failed login leaves this region with no
				// token rather than the previous one.
				tokenTextBox.Text = string.Empty;

				// A fresh 32-character value (a GUID without dashes) is sent as the OAuth state
				// and compared with the state returned in the callback, so a callback that does
				// not match this request is rejected.
				var redirectId = System.Guid.NewGuid().ToString().Replace("-", "");

				var oAuthUrl = $"{endpoint}/apps/authorize/consent?application_id=YOUR_APPLICATION_ID&state={redirectId}";
				using (var dialog = new BrowserDialog())
				{
					dialog.CallbackUrl = Consts.Api.RedirectUrl;
					dialog.Url = oAuthUrl;
					dialog.ShowDialog();
					// Any result other than OK, such as the user closing the browser, ends quietly
					// with the box left empty.
					if (dialog.DialogResult == DialogResult.OK)
					{
						var parsedUrl = HttpUtility.ParseQueryString(dialog.SuccessUri.Query);
						var oauthCode = parsedUrl["spapi_oauth_code"];
						var sellingPartnerId = parsedUrl["selling_partner_id"];
						var state = parsedUrl["state"];

						if (!string.IsNullOrEmpty(oauthCode) && !string.IsNullOrEmpty(sellingPartnerId) && state == redirectId)
						{
							var refreshToken = AuthenticationHelper.GetRefreshToken(oauthCode);
							tokenTextBox.Text = refreshToken.RefreshToken;
						}
						else
						{
							throw new Exception("An unexpected response was received from Amazon after logging in");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from the dialog, the callback check or the token exchange are shown to
				// the user here and are not rethrown.
				MessageBox.Show(this, ex.Message, "Amazon Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnGenerateEuToken_Click(object sender, EventArgs e)
		{
			GenerateToken(_connection.GetOAuthUrl(RegionEnum.Europe), txtEuToken);
		}

		private void btnGenerateNaToken_Click(object sender, EventArgs e)
		{
			GenerateToken(_connection.GetOAuthUrl(RegionEnum.NorthAmerica), txtNaToken);
		}

		private void btnGenerateFeToken_Click(object sender, EventArgs e)
		{
			GenerateToken(_connection.GetOAuthUrl(RegionEnum.FarEast), txtFeToken);
		}

		private void btnClearEuToken_Click(object sender, EventArgs e)
		{
			txtEuToken.Text = string.Empty;
		}

		private void btnClearNaToken_Click(object sender, EventArgs e)
		{
			txtNaToken.Text = string.Empty;
		}

		private void btnClearFeToken_Click(object sender, EventArgs e)
		{
			txtFeToken.Text = string.Empty;
		}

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

		/// <summary>
		/// The token boxes are disabled and masked, so a token can only be set through Generate or
		/// emptied through the X buttons.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new Label();
			txtEuToken = new TextBox();
			btnGenerateEuToken = new Button();
			cbUseSandbox = new CheckBox();
			lblUseSandbox = new Label();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			btnClearEuToken = new Button();
			txtNaToken = new TextBox();
			btnGenerateNaToken = new Button();
			btnClearNaToken = new Button();
			btnClearFeToken = new Button();
			btnGenerateFeToken = new Button();
			txtFeToken = new TextBox();
			SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 36);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 0;
			label1.Text = "Europe";
			// 
			// txtEuToken
			// 
			txtEuToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtEuToken.Enabled = false;
			txtEuToken.Location = new System.Drawing.Point(89, 33);
			txtEuToken.Name = "txtEuToken";
			txtEuToken.Size = new System.Drawing.Size(255, 20);
			txtEuToken.TabIndex = 2;
			txtEuToken.UseSystemPasswordChar = true;
			// 
			// btnGenerateEuToken
			// 
			btnGenerateEuToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnGenerateEuToken.Location = new System.Drawing.Point(350, 32);
			btnGenerateEuToken.Name = "btnGenerateEuToken";
			btnGenerateEuToken.Size = new System.Drawing.Size(60, 22);
			btnGenerateEuToken.TabIndex = 4;
			btnGenerateEuToken.Text = "Generate";
			btnGenerateEuToken.UseVisualStyleBackColor = true;
			btnGenerateEuToken.Click += btnGenerateEuToken_Click;
			// 
			// cbUseSandbox
			// 
			cbUseSandbox.AutoSize = true;
			cbUseSandbox.Location = new System.Drawing.Point(89, 142);
			cbUseSandbox.Name = "cbUseSandbox";
			cbUseSandbox.Size = new System.Drawing.Size(15, 14);
			cbUseSandbox.TabIndex = 6;
			cbUseSandbox.UseVisualStyleBackColor = true;
			// 
			// lblUseSandbox
			// 
			lblUseSandbox.AutoSize = true;
			lblUseSandbox.Location = new System.Drawing.Point(3, 142);
			lblUseSandbox.Name = "lblUseSandbox";
			lblUseSandbox.Size = new System.Drawing.Size(71, 13);
			lblUseSandbox.TabIndex = 7;
			lblUseSandbox.Text = "Use Sandbox";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new System.Drawing.Point(3, 9);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(47, 13);
			label2.TabIndex = 8;
			label2.Text = "Region";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			label3.Location = new System.Drawing.Point(86, 9);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(43, 13);
			label3.TabIndex = 9;
			label3.Text = "Token";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 62);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(74, 13);
			label4.TabIndex = 10;
			label4.Text = "North America";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(3, 88);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(46, 13);
			label5.TabIndex = 11;
			label5.Text = "Far East";
			// 
			// btnClearEuToken
			// 
			btnClearEuToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClearEuToken.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			btnClearEuToken.Location = new System.Drawing.Point(416, 32);
			btnClearEuToken.Name = "btnClearEuToken";
			btnClearEuToken.Size = new System.Drawing.Size(22, 22);
			btnClearEuToken.TabIndex = 12;
			btnClearEuToken.Text = "X";
			btnClearEuToken.UseVisualStyleBackColor = true;
			btnClearEuToken.Click += btnClearEuToken_Click;
			// 
			// txtNaToken
			// 
			txtNaToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtNaToken.Enabled = false;
			txtNaToken.Location = new System.Drawing.Point(89, 59);
			txtNaToken.Name = "txtNaToken";
			txtNaToken.Size = new System.Drawing.Size(255, 20);
			txtNaToken.TabIndex = 13;
			txtNaToken.UseSystemPasswordChar = true;
			// 
			// btnGenerateNaToken
			// 
			btnGenerateNaToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnGenerateNaToken.Location = new System.Drawing.Point(350, 58);
			btnGenerateNaToken.Name = "btnGenerateNaToken";
			btnGenerateNaToken.Size = new System.Drawing.Size(60, 22);
			btnGenerateNaToken.TabIndex = 14;
			btnGenerateNaToken.Text = "Generate";
			btnGenerateNaToken.UseVisualStyleBackColor = true;
			btnGenerateNaToken.Click += btnGenerateNaToken_Click;
			// 
			// btnClearNaToken
			// 
			btnClearNaToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClearNaToken.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			btnClearNaToken.Location = new System.Drawing.Point(416, 58);
			btnClearNaToken.Name = "btnClearNaToken";
			btnClearNaToken.Size = new System.Drawing.Size(22, 22);
			btnClearNaToken.TabIndex = 15;
			btnClearNaToken.Text = "X";
			btnClearNaToken.UseVisualStyleBackColor = true;
			btnClearNaToken.Click += btnClearNaToken_Click;
			// 
			// btnClearFeToken
			// 
			btnClearFeToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClearFeToken.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			btnClearFeToken.Location = new System.Drawing.Point(416, 84);
			btnClearFeToken.Name = "btnClearFeToken";
			btnClearFeToken.Size = new System.Drawing.Size(22, 22);
			btnClearFeToken.TabIndex = 18;
			btnClearFeToken.Text = "X";
			btnClearFeToken.UseVisualStyleBackColor = true;
			btnClearFeToken.Click += btnClearFeToken_Click;
			// 
			// btnGenerateFeToken
			// 
			btnGenerateFeToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnGenerateFeToken.Location = new System.Drawing.Point(350, 84);
			btnGenerateFeToken.Name = "btnGenerateFeToken";
			btnGenerateFeToken.Size = new System.Drawing.Size(60, 22);
			btnGenerateFeToken.TabIndex = 17;
			btnGenerateFeToken.Text = "Generate";
			btnGenerateFeToken.UseVisualStyleBackColor = true;
			btnGenerateFeToken.Click += btnGenerateFeToken_Click;
			// 
			// txtFeToken
			// 
			txtFeToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtFeToken.Enabled = false;
			txtFeToken.Location = new System.Drawing.Point(89, 85);
			txtFeToken.Name = "txtFeToken";
			txtFeToken.Size = new System.Drawing.Size(255, 20);
			txtFeToken.TabIndex = 16;
			txtFeToken.UseSystemPasswordChar = true;
			// 
			// AmazonSellerCentralConnectionEditor
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(btnClearFeToken);
			Controls.Add(btnGenerateFeToken);
			Controls.Add(txtFeToken);
			Controls.Add(btnClearNaToken);
			Controls.Add(btnGenerateNaToken);
			Controls.Add(txtNaToken);
			Controls.Add(btnClearEuToken);
			Controls.Add(label5);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(lblUseSandbox);
			Controls.Add(cbUseSandbox);
			Controls.Add(btnGenerateEuToken);
			Controls.Add(txtEuToken);
			Controls.Add(label1);
			Name = "AmazonSellerCentralConnectionEditor";
			Size = new System.Drawing.Size(443, 271);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
