/*
 * WinForms control for editing a PrivateOAuth2Connection against Xero. The Connection setter loads
 * the stored client ID, secret, refresh token, expiry and organisation into the fields. The
 * Generate button runs an OAuth2 authorization-code login in a BrowserDialog, checks the returned
 * state, exchanges the code for tokens and then reloads the organisation list. The Connection
 * getter copies the fields back into that same instance. The setter must run before either button
 * is used, because both handlers dereference _connection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;
using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.Objects;
using Quaberia.SAAS.Xero.Properties;

namespace Quaberia.SAAS.Xero.UI
{
    public class PrivateOAuth2ConnectionEditor : UserControl, IConnectionEditor
    {
        /// <summary>
        /// Given to the authorization URL, to BrowserDialog as its CallbackUrl and to the code
        /// exchange; the same value is used in all three.
        /// </summary>
        private const string CallbackUri = "https://oauth-callback.example";

        /// <summary>
        /// Assigned only by the Connection setter and mutated in place by the getter and the token
        /// handlers.
        /// </summary>
        private PrivateOAuth2Connection _connection = null;

        private IContainer components = null;
        private LinkLabel lblCreateApplication;
        private TextBox txtClientSecret;
        private Label lblClientSecret;
        private TextBox txtClientId;
        private Label lblClientId;
        private TextBox txtExpiryDate;
        private Label label1;
        private TextBox txtRefreshToken;
        private Label lblRefreshToken;
        private Button btnGenerateToken;
        private Label lblOrganisation;
        private ListBox lbxOrganisation;
        private Button btnRefreshOrganisations;
        private ExpiryNotificationControl expiryNotificationControl;

        public Connection Connection
        {
            get
            {
                // The getter writes into the instance the setter received, so tokens stored by
                // UpdateTokens are kept. The organisation is checked before IsValid, so an empty
                // selection reports the organisation message even when no token exists.
                _connection.ClientId = txtClientId.Text;
                _connection.ClientSecret = txtClientSecret.Text;
                if (lbxOrganisation.SelectedItem != null)
                {
                    _connection.Organisation = (Organisation)lbxOrganisation.SelectedItem;
                }
                else
                {
                    throw new Exception("You must select an organisation to connect to.");
                }

                if (!_connection.IsValid())
                {
                    throw new Exception("You must log in to Xero to generate a token.");
                }

                expiryNotificationControl.SetExpiryInfo(_connection);

                return _connection;
            }
            set
            {
                // A null value fails this test, so null is rejected with the same
                // NotSupportedException as other Connection types.
                if (value is PrivateOAuth2Connection)
                {
                    _connection = value as PrivateOAuth2Connection;
                    txtClientId.Text = _connection.ClientId;
                    txtClientSecret.Text = _connection.ClientSecret;
                    txtRefreshToken.Text = _connection.RefreshToken;

                    // Without a refresh token the expiry box is left unchanged.
                    if (!string.IsNullOrEmpty(_connection.RefreshToken))
                    {
                        txtExpiryDate.Text = _connection.RefreshTokenExpiry.ToString();
                    }
                    if (_connection.Organisation != null)
                    {
                        // The saved organisation is added and selected at index 0, so the getter
                        // succeeds without contacting Xero.
                        lbxOrganisation.Items.Add(_connection.Organisation);
                        lbxOrganisation.SelectedIndex = 0;
                    }

                    expiryNotificationControl.LoadExpiryInfo(_connection);
                }
                else
                {
                    throw new NotSupportedException("Only a PrivateOAuth2Connection can be used with the PrivateOAuth2ConnectionEditor");
                }
            }
        }

        public string Message
        {
            get
            {
                return "Please enter your Xero private application details";
            }
        }

        public Bitmap Logo
        {
            get
            {
                return Resources.XeroLogo;
            }
        }

        public PrivateOAuth2ConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnGenerateToken_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtClientId.Text) || string.IsNullOrEmpty(txtClientSecret.Text))
            {
                MessageBox.Show(this, "The client ID and secret must be specified before generating the token", "Xero Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            try
            {
                // The old refresh token is cleared before the login starts. A cancelled or failed
                // login therefore leaves the connection without a token.
                _connection.RefreshToken = string.Empty;
                txtRefreshToken.Text = _connection.RefreshToken;

                // The state sent in the authorization URL must come back unchanged in the
                // redirect. A mismatch or a missing code throws, and the catch below shows the
                // error as a message box.
                var state = OAuth2Helper.GenerateState();
                var authUrl = OAuth2Helper.GetAuthenticationUrl(txtClientId.Text, CallbackUri, state);

                using (var browserForm = new BrowserDialog())
                {
                    browserForm.CallbackUrl = CallbackUri;
                    browserForm.Url = authUrl;
                    browserForm.ShowDialog();

                    // Any result other than OK ends the handler silently, leaving the token
                    // cleared.
                    if (browserForm.DialogResult == DialogResult.OK)
                    {
                        OAuth2Helper.ParseRedirectUri(browserForm.SuccessUri, out string authCode, out string returnedState);
                        if (!string.IsNullOrEmpty(authCode) && returnedState == state)
                        {
                            var response = OAuth2Helper.ExchangeAuthorizationCodeForToken(txtClientId.Text, txtClientSecret.Text, authCode, CallbackUri);
                            _connection.UpdateTokens(response);
                            txtRefreshToken.Text = _connection.RefreshToken;
                            txtExpiryDate.Text = _connection.RefreshTokenExpiry.ToString();

                            // The list is reloaded with the new access token so that an
                            // organisation can be chosen.
                            RefreshOrganisations();
                        }
                        else
                        {
                            throw new Exception("An unexpected response was received from Xero after logging in");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Xero Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnRefreshOrganisations_Click(object sender, EventArgs e)
        {
            RefreshOrganisations();
        }

        private void RefreshOrganisations()
        {
            // The list is cleared before the request, so a failure leaves it empty and the getter
            // refuses until a successful refresh.
            lbxOrganisation.Items.Clear();
            try
            {
                var tenants = OAuth2Helper.GetTenants(_connection.GetAccessToken(false));
                lbxOrganisation.Items.AddRange(tenants.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to get the list of organisations: " + ex.Message, "Xero Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void lblCreateApplication_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://developer.xero.com/myapps");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LinkArea(53, 4) makes only the word "here" in the label text clickable. Characters 53–56
        /// of "You can create or edit a private application in Xero here." are that word.
        /// </summary>
        private void InitializeComponent()
        {
            lblCreateApplication = new LinkLabel();
            txtClientSecret = new TextBox();
            lblClientSecret = new Label();
            txtClientId = new TextBox();
            lblClientId = new Label();
            txtExpiryDate = new TextBox();
            label1 = new Label();
            txtRefreshToken = new TextBox();
            lblRefreshToken = new Label();
            btnGenerateToken = new Button();
            lblOrganisation = new Label();
            lbxOrganisation = new ListBox();
            btnRefreshOrganisations = new Button();
            expiryNotificationControl = new ExpiryNotificationControl();
            SuspendLayout();
            //
            // lblCreateApplication
            //
            lblCreateApplication.AutoSize = true;
            lblCreateApplication.LinkArea = new LinkArea(53, 4);
            lblCreateApplication.Location = new Point(3, 5);
            lblCreateApplication.Name = "lblCreateApplication";
            lblCreateApplication.Size = new Size(286, 17);
            lblCreateApplication.TabIndex = 1;
            lblCreateApplication.TabStop = true;
            lblCreateApplication.Text = "You can create or edit a private application in Xero here.";
            lblCreateApplication.UseCompatibleTextRendering = true;
            lblCreateApplication.LinkClicked += new LinkLabelLinkClickedEventHandler(lblCreateApplication_LinkClicked);
            //
            // txtClientSecret
            //
            txtClientSecret.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtClientSecret.Location = new Point(88, 62);
            txtClientSecret.Name = "txtClientSecret";
            txtClientSecret.Size = new Size(263, 20);
            txtClientSecret.TabIndex = 3;
            txtClientSecret.UseSystemPasswordChar = true;
            //
            // lblClientSecret
            //
            lblClientSecret.AutoSize = true;
            lblClientSecret.Location = new Point(3, 65);
            lblClientSecret.Name = "lblClientSecret";
            lblClientSecret.Size = new Size(67, 13);
            lblClientSecret.TabIndex = 13;
            lblClientSecret.Text = "Client Secret";
            //
            // txtClientId
            //
            txtClientId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtClientId.Location = new Point(88, 36);
            txtClientId.Name = "txtClientId";
            txtClientId.Size = new Size(263, 20);
            txtClientId.TabIndex = 2;
            //
            // lblClientId
            //
            lblClientId.AutoSize = true;
            lblClientId.Location = new Point(3, 39);
            lblClientId.Name = "lblClientId";
            lblClientId.Size = new Size(47, 13);
            lblClientId.TabIndex = 15;
            lblClientId.Text = "Client ID";
            //
            // txtExpiryDate
            //
            txtExpiryDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtExpiryDate.Enabled = false;
            txtExpiryDate.Location = new Point(88, 131);
            txtExpiryDate.Name = "txtExpiryDate";
            txtExpiryDate.Size = new Size(263, 20);
            txtExpiryDate.TabIndex = 6;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(3, 134);
            label1.Name = "label1";
            label1.Size = new Size(61, 13);
            label1.TabIndex = 17;
            label1.Text = "Expiry Date";
            //
            // txtRefreshToken
            //
            txtRefreshToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtRefreshToken.Enabled = false;
            txtRefreshToken.Location = new Point(88, 105);
            txtRefreshToken.Name = "txtRefreshToken";
            txtRefreshToken.Size = new Size(263, 20);
            txtRefreshToken.TabIndex = 4;
            txtRefreshToken.UseSystemPasswordChar = true;
            //
            // lblRefreshToken
            //
            lblRefreshToken.AutoSize = true;
            lblRefreshToken.Location = new Point(3, 108);
            lblRefreshToken.Name = "lblRefreshToken";
            lblRefreshToken.Size = new Size(78, 13);
            lblRefreshToken.TabIndex = 19;
            lblRefreshToken.Text = "Refresh Token";
            //
            // btnGenerateToken
            //
            btnGenerateToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnGenerateToken.Location = new Point(354, 104);
            btnGenerateToken.Name = "btnGenerateToken";
            btnGenerateToken.Size = new Size(75, 22);
            btnGenerateToken.TabIndex = 5;
            btnGenerateToken.Text = "Generate";
            btnGenerateToken.UseVisualStyleBackColor = true;
            btnGenerateToken.Click += new EventHandler(btnGenerateToken_Click);
            //
            // lblOrganisation
            //
            lblOrganisation.AutoSize = true;
            lblOrganisation.Location = new Point(3, 178);
            lblOrganisation.Name = "lblOrganisation";
            lblOrganisation.Size = new Size(66, 13);
            lblOrganisation.TabIndex = 20;
            lblOrganisation.Text = "Organisation";
            //
            // lbxOrganisation
            //
            lbxOrganisation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbxOrganisation.FormattingEnabled = true;
            lbxOrganisation.Location = new Point(88, 174);
            lbxOrganisation.Name = "lbxOrganisation";
            lbxOrganisation.Size = new Size(263, 95);
            lbxOrganisation.TabIndex = 7;
            //
            // btnRefreshOrganisations
            //
            btnRefreshOrganisations.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRefreshOrganisations.Location = new Point(354, 173);
            btnRefreshOrganisations.Name = "btnRefreshOrganisations";
            btnRefreshOrganisations.Size = new Size(75, 22);
            btnRefreshOrganisations.TabIndex = 8;
            btnRefreshOrganisations.Text = "Refresh";
            btnRefreshOrganisations.UseVisualStyleBackColor = true;
            btnRefreshOrganisations.Click += new EventHandler(btnRefreshOrganisations_Click);
            //
            // expiryNotificationControl
            //
            expiryNotificationControl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            expiryNotificationControl.Location = new Point(3, 285);
            expiryNotificationControl.Name = "expiryNotificationControl";
            expiryNotificationControl.Size = new Size(428, 24);
            expiryNotificationControl.TabIndex = 21;
            //
            // PrivateOAuth2ConnectionEditor
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(expiryNotificationControl);
            Controls.Add(btnRefreshOrganisations);
            Controls.Add(lbxOrganisation);
            Controls.Add(lblOrganisation);
            Controls.Add(btnGenerateToken);
            Controls.Add(txtExpiryDate);
            Controls.Add(label1);
            Controls.Add(txtRefreshToken);
            Controls.Add(lblRefreshToken);
            Controls.Add(txtClientSecret);
            Controls.Add(lblClientSecret);
            Controls.Add(txtClientId);
            Controls.Add(lblClientId);
            Controls.Add(lblCreateApplication);
            Name = "PrivateOAuth2ConnectionEditor";
            Size = new Size(432, 312);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
