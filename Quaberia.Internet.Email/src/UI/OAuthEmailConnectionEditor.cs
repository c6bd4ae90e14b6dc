/*
 * Edits an email connection that either signs in with a Microsoft account through OAuth or shows
 * the connection's own properties in a property grid. The Connection setter must run before the
 * getter or the Generate button, since both use the stored connection. The setter fills the text
 * boxes and picks a radio button. The getter writes the Microsoft fields back only when that
 * option is checked. Generate runs a PKCE authorization-code sign-in in a browser dialog and
 * stores the tokens on the same connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Quaberia.Core.UI;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Internet.Email.Objects;
using Quaberia.Internet.Email.Properties;
using Quaberia.Internet.Email.Interfaces;
using Newtonsoft.Json.Linq;
using Quaberia.Internet.Email.Helpers;

namespace Quaberia.Internet.Email.UI
{
    public partial class OAuthEmailConnectionEditor : UserControl, IConnectionEditor
    {
        /// <summary>
        /// Assigned only by the Connection setter and null until then.
        /// </summary>
        private IOAuthEmailConnection _connection;

        public OAuthEmailConnectionEditor()
        {
            InitializeComponent();
        }

        public Connection Connection
        {
            get
            {
                // With the advanced option chosen, token and username are blanked on the returned
                // object even if the text boxes still hold values.
                if (rbMicrosoft.Checked)
                {
                    _connection.MicrosoftRefreshToken = txtMicrosoftToken.Text;
                    _connection.MicrosoftUsername = txtMicrosoftUsername.Text;
                }
                else
                {
                    _connection.MicrosoftRefreshToken = string.Empty;
                    _connection.MicrosoftUsername = string.Empty;
                }

                return (Connection)_connection;
            }
            set
            {
                // The value must implement IOAuthEmailConnection here and also be a Connection for
                // the getter's cast back.
                _connection = (IOAuthEmailConnection)value;

                txtMicrosoftToken.Text = _connection.MicrosoftRefreshToken;
                txtMicrosoftUsername.Text = _connection.MicrosoftUsername;
                pgAdvanced.SelectedObject = _connection;

                // Setting Checked raises CheckedChanged, so the matching controls are enabled as
                // the value loads.
                if (!string.IsNullOrEmpty(_connection.MicrosoftRefreshToken))
                {
                    rbMicrosoft.Checked = true;
                }
                else
                {
                    rbAdvanced.Checked = true;
                }
            }
        }

        public string Message
        {
            get
            {
                return "Enter your email server details";
            }
        }

        public Bitmap Logo
        {
            get
            {
                return Resources.email_logo;
            }
        }

        private void RadioButtons_CheckedChanged(object sender, EventArgs e)
        {
            // The token box stays disabled, so a token can only arrive through Generate.
            btnMicrosoftGenerate.Enabled = txtMicrosoftUsername.Enabled = rbMicrosoft.Checked;
            pgAdvanced.Enabled = rbAdvanced.Checked;
        }

        private void btnMicrosoftGenerate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing first means a cancelled or failed sign-in leaves the connection without
                // a refresh token.
                _connection.MicrosoftRefreshToken = string.Empty;
                txtMicrosoftToken.Text = _connection.MicrosoftRefreshToken;

                var state = OAuth2Helper.GenerateState();
                var nonce = OAuth2Helper.GenerateNonce();
                // A second random value serves as the PKCE verifier: only its challenge goes in
                // the login URL, and the verifier itself is sent only in the token exchange.
                var codeVerifier = OAuth2Helper.GenerateNonce();
                var codeChallenge = OAuth2Helper.GenerateCodeChallenge(codeVerifier);

                // The check is on the exact runtime type, so a subclass of SmtpConnection gets the
                // POP scope.
                var scope = _connection.GetType() == typeof(SmtpConnection) ? "https://outlook.office.com/SMTP.Send openid email offline_access" : "https://outlook.office.com/POP.AccessAsUser.All openid email offline_access";
                var loginUrl = OAuth2Helper.GetAuthenticationUrl("YOUR_MICROSOFT_CLIENT_ID", "code id_token", scope, "https://login.microsoftonline.com/common/oauth2/nativeclient", state, nonce, "select_account", codeChallenge, "S256");

                using (var dialog = new BrowserDialog())
                {
                    dialog.CallbackUrl = "https://login.microsoftonline.com/common/oauth2/nativeclient";
                    dialog.Url = loginUrl;
                    dialog.ShowDialog();

                    // Any result other than OK returns silently with the token still cleared.
                    if (dialog.DialogResult == DialogResult.OK)
                    {
                        string authenticationCode;
                        string responseState;
                        string idToken;
                        OAuth2Helper.ParseRedirectUri(dialog.SuccessUri, out authenticationCode, out responseState, out idToken);

                        var idTokenValidation = OAuth2Helper.ParseIdToken(idToken);
                        // Accepts the reply only if a code is present, the state matches the one
                        // sent and the ID token's nonce claim matches ours; otherwise the
                        // exception goes to the catch below.
                        if (!string.IsNullOrEmpty(authenticationCode) && responseState == state && (string)idTokenValidation["nonce"] == nonce)
                        {
                            var authenticationResponse = OAuth2Helper.ExchangeAuthorizationCodeForToken("YOUR_MICROSOFT_CLIENT_ID", authenticationCode, codeVerifier, scope, "https://login.microsoftonline.com/common/oauth2/nativeclient");
                            _connection.UpdateTokens(authenticationResponse);

                            // The box is refreshed from the connection after UpdateTokens, not
                            // from the raw response.
                            txtMicrosoftToken.Text = _connection.MicrosoftRefreshToken;

                            var idTokenEmail = (string)idTokenValidation["email"];
                            // A missing email claim keeps whatever username was typed.
                            if (!string.IsNullOrEmpty(idTokenEmail))
                            {
                                txtMicrosoftUsername.Text = idTokenEmail;
                            }
                        }
                        else
                        {
                            throw new Exception("An unexpected response was received from Microsoft");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the token exchange, shows only its message and leaves the
                // token cleared.
                MessageBox.Show(this, ex.Message, "Email Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
