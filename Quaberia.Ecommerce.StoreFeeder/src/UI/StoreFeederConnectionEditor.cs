/*
 * Edits a StoreFeederConnection through a WinForms panel. The Connection setter fills the
 * username, password and API key boxes, plus the read-only token and expiry boxes when a token is
 * stored. The getter copies the boxes back onto that same object and returns it, so it returns
 * null until the setter has run. The Refresh button gets a new token from AuthenticationHelper and
 * only shows it. The connection takes it up the next time the getter is read. Expiry text is
 * always written and parsed with FriendlyDateFormat.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.Helpers;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.UI
{
    /// <summary>
    /// Settings panel for a StoreFeederConnection. Connection copies values between the text boxes
    /// and the connection object in both directions.
    /// </summary>
    public class StoreFeederConnectionEditor : UserControl, IConnectionEditor
    {
        /// <summary>
        /// Used to show the expiry. The getter and the refresh button read the text back with
        /// this format.
        /// </summary>
        private const string FriendlyDateFormat = "dd/MM/yyyy HH:mm:ss";
        /// <summary>
        /// The object being edited. The getter writes to it in place, so whoever passed it in sees
        /// the edits.
        /// </summary>
        private StoreFeederConnection _connection;

        private IContainer components;
        private Label lblUsername;
        private TextBox tbUsername;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblApiKey;
        private TextBox tbApiKey;
        private Label lblToken;
        private TextBox tbToken;
        private Label lblExpiry;
        private TextBox tbExpiry;
        private Button btnGenerate;

        public StoreFeederConnectionEditor()
        {
            // Must run before Connection is set, since the setter writes into the text boxes
            // created here.
            InitializeComponent();
        }

        public Connection Connection
        {
            get
            {
                if (_connection != null)
                {
                    _connection.Username = tbUsername.Text;
                    _connection.Password = tbPassword.Text;
                    _connection.ApiKey = tbApiKey.Text;
                    // The token and expiry are taken only when a token is shown. An empty token
                    // box leaves the stored token and expiry unchanged.
                    if (!string.IsNullOrEmpty(tbToken.Text))
                    {
                        _connection.AccessToken = tbToken.Text;
                        // ParseExact throws a FormatException if the text differs from
                        // FriendlyDateFormat. The box is read-only and only filled by the setter
                        // or the Refresh button, both using that format.
                        _connection.ExpiryDate = DateTime.ParseExact(tbExpiry.Text, FriendlyDateFormat, CultureInfo.CurrentCulture);
                    }
                }

                return _connection;
            }
            set
            {
                // Any other connection type, and null, throws NotSupportedException.
                if (value is StoreFeederConnection)
                {
                    // Kept so the getter can later update this same instance rather than create a
                    // new one.
                    _connection = value as StoreFeederConnection;
                    tbUsername.Text = _connection.Username;
                    tbPassword.Text = _connection.Password;
                    tbApiKey.Text = _connection.ApiKey;
                    // With no stored token, the token and expiry boxes keep whatever they already
                    // show.
                    if (!string.IsNullOrEmpty(_connection.AccessToken))
                    {
                        tbToken.Text = _connection.AccessToken;
                        tbExpiry.Text = _connection.ExpiryDate.ToString(FriendlyDateFormat);
                    }
                }
                else
                {
                    throw new NotSupportedException("Only a StoreFeederConnection can be used with a StoreFeederConnectionEditor.");
                }
            }
        }

        public string Message => "Please enter your username, password and API key.";

        public Bitmap Logo => Properties.Resources.storefeeder;

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            // Stays true when no confirmation is needed, for example with an empty token box.
            bool canGenerateToken = true;
            // Confirmation is asked only when a token is shown and its expiry is still in the
            // future. An absent or expired token refreshes without asking.
            if (!string.IsNullOrEmpty(tbToken.Text) && DateTime.ParseExact(tbExpiry.Text, FriendlyDateFormat, CultureInfo.CurrentCulture) > DateTime.Now)
            {
                // Answering No leaves the shown token and expiry as they are.
                canGenerateToken = MessageBox.Show("", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }
            if (canGenerateToken)
            {
                (bool connected, string token, DateTime expires, string message) result = AuthenticationHelper.GetAccessToken(tbUsername.Text, tbPassword.Text, tbApiKey.Text);
                // On failure the token and expiry boxes keep their previous values.
                if (result.connected)
                {
                    // Only the boxes change here. The connection gets the new token and expiry
                    // when the Connection getter next runs.
                    tbToken.Text = result.token;
                    tbExpiry.Text = result.expires.ToString(FriendlyDateFormat);
                }
                else
                {
                    MessageBox.Show(result.message ?? "", "Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose and only when it was
        /// set. The base call then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab indices run 0 to 10 with the Refresh button at 6, so tabbing goes from the API
        /// key to Refresh and then to the token and expiry.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUsername = new Label();
            this.tbUsername = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.lblApiKey = new Label();
            this.tbApiKey = new TextBox();
            this.lblToken = new Label();
            this.tbToken = new TextBox();
            this.lblExpiry = new Label();
            this.tbExpiry = new TextBox();
            this.btnGenerate = new Button();
            this.SuspendLayout();
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new Point(3, 10);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(65, 15);
            this.lblUsername.TabIndex = 0;
            this.lblUsername.Text = "Username";
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new Point(64, 7);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new Size(358, 20);
            this.tbUsername.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(3, 36);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(61, 15);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new Point(64, 33);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new Size(358, 20);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // lblApiKey
            // 
            this.lblApiKey.AutoSize = true;
            this.lblApiKey.Location = new Point(3, 63);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new Size(48, 15);
            this.lblApiKey.TabIndex = 4;
            this.lblApiKey.Text = "API Key";
            // 
            // tbApiKey
            // 
            this.tbApiKey.Location = new Point(64, 59);
            this.tbApiKey.Name = "tbApiKey";
            this.tbApiKey.Size = new Size(358, 20);
            this.tbApiKey.TabIndex = 5;
            this.tbApiKey.UseSystemPasswordChar = true;
            // 
            // lblToken
            // 
            this.lblToken.AutoSize = true;
            this.lblToken.Location = new Point(3, 119);
            this.lblToken.Name = "lblToken";
            this.lblToken.Size = new Size(41, 15);
            this.lblToken.TabIndex = 7;
            this.lblToken.Text = "Token";
            // 
            // tbToken
            // 
            this.tbToken.Location = new Point(64, 116);
            this.tbToken.Name = "tbToken";
            this.tbToken.ReadOnly = true;
            this.tbToken.Size = new Size(358, 20);
            this.tbToken.TabIndex = 8;
            this.tbToken.UseSystemPasswordChar = true;
            // 
            // lblExpiry
            // 
            this.lblExpiry.AutoSize = true;
            this.lblExpiry.Location = new Point(3, 145);
            this.lblExpiry.Name = "lblExpiry";
            this.lblExpiry.Size = new Size(40, 15);
            this.lblExpiry.TabIndex = 9;
            this.lblExpiry.Text = "Expiry";
            // 
            // tbExpiry
            // 
            this.tbExpiry.Location = new Point(64, 142);
            this.tbExpiry.Name = "tbExpiry";
            this.tbExpiry.ReadOnly = true;
            this.tbExpiry.Size = new Size(358, 20);
            this.tbExpiry.TabIndex = 10;
            // 
            // btnGenerate
            // 
            this.btnGenerate.AutoSize = true;
            this.btnGenerate.Location = new Point(64, 85);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new Size(75, 25);
            this.btnGenerate.TabIndex = 6;
            this.btnGenerate.Text = "Refresh";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new EventHandler(this.btnGenerate_Click);
            // 
            // StoreFeederConnectionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.tbExpiry);
            this.Controls.Add(this.lblExpiry);
            this.Controls.Add(this.tbToken);
            this.Controls.Add(this.lblToken);
            this.Controls.Add(this.tbApiKey);
            this.Controls.Add(this.lblApiKey);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.lblUsername);
            this.Name = "StoreFeederConnectionEditor";
            this.Size = new Size(425, 273);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
