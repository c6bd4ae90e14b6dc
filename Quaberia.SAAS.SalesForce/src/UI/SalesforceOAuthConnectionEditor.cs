using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Properties;

namespace Quaberia.SAAS.SalesForce.UI
{
    /// <summary>
    /// Connection dialog page: picks the environment, signs in to Salesforce in a browser dialog,
    /// exchanges the code for the refresh token and instance URL, and shows the organisation and
    /// user that the sign-in reached.
    /// </summary>
    public class SalesforceOAuthConnectionEditor : UserControl, IConnectionEditor
    {
        private const string RedirectUri = "https://oauth-callback.example";

        private SalesforceOAuthConnection _connection;

        private readonly ComboBox cboEnvironment = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 8, Width = 200 };
        private readonly Label lblAccount = new Label { Left = 8, Top = 40, Width = 400, Height = 40 };
        private readonly Button btnSignIn = new Button { Name = "btnSignIn", Text = "Sign In", Left = 320, Top = 7, Width = 75, Height = 23 };

        /// <summary>
        /// Throws until a sign-in has given the connection a refresh token.
        /// </summary>
        public Connection Connection
        {
            get
            {
                if (!string.IsNullOrEmpty(_connection.RefreshToken))
                    return _connection;
                throw new Exception("You must sign in to Salesforce to obtain a token.");
            }
            set
            {
                if (value is SalesforceOAuthConnection)
                {
                    _connection = value as SalesforceOAuthConnection;
                    cboEnvironment.SelectedItem = _connection.Environment;
                    ShowAccount();
                }
            }
        }

        public Bitmap Logo => Resources.SalesforceLogo;

        public string Message => "Please sign in to Salesforce";

        public SalesforceOAuthConnectionEditor()
        {
            cboEnvironment.Items.AddRange(new object[] { EnvironmentEnum.Live, EnvironmentEnum.Sandbox });
            cboEnvironment.SelectedIndexChanged += (s, e) => { if (_connection != null) _connection.Environment = (EnvironmentEnum)cboEnvironment.SelectedItem; };
            Controls.Add(new Label { Text = "Environment", Left = 8, Top = 11, Width = 100 });
            Controls.Add(cboEnvironment);
            Controls.Add(lblAccount);
            btnSignIn.Click += btnSignIn_Click;
            Controls.Add(btnSignIn);
            Size = new Size(420, 90);
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                var state = Guid.NewGuid().ToString("N");

                using (var browserForm = new BrowserDialog())
                {
                    browserForm.CallbackUrl = RedirectUri;
                    browserForm.Url = string.Format("{0}?response_type=code&client_id=YOUR_CLIENT_ID&redirect_uri={1}&state={2}", _connection.AuthUrl, Uri.EscapeDataString(RedirectUri), state);
                    browserForm.ShowDialog();

                    if (browserForm.DialogResult == DialogResult.OK)
                    {
                        var query = HttpUtility.ParseQueryString(browserForm.SuccessUri.Query);
                        if (query["state"] != state)
                            throw new Exception("The sign-in did not come back from the request this editor sent.");

                        TokenResponse token;
                        using (var client = new WebClient())
                        {
                            var reply = client.UploadValues(_connection.LoginUrl, new NameValueCollection
                            {
                                { "grant_type", "authorization_code" },
                                { "code", query["code"] },
                                { "client_id", "YOUR_CLIENT_ID" },
                                { "client_secret", "YOUR_CLIENT_SECRET" },
                                { "redirect_uri", RedirectUri }
                            });
                            token = new JavaScriptSerializer().Deserialize<TokenResponse>(Encoding.UTF8.GetString(reply));
                        }

                        // The dialog's host saves the connection, so the tokens are not saved here.
                        _connection.RefreshToken = token.refresh_token;
                        _connection.InstanceUrl = token.instance_url;
                        _connection.AccessToken = token.access_token;

                        var user = SalesforceHelper.GetUserInfo(_connection, token.id);
                        _connection.User = user.username;
                        _connection.Organisation = SalesforceHelper.GetOrganisationName(_connection, user.organization_id);
                        ShowAccount();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Salesforce Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ShowAccount()
        {
            lblAccount.Text = string.IsNullOrEmpty(_connection.RefreshToken) ? "Not signed in." : string.Format("Signed in to {0} as {1} ({2}).", _connection.Organisation, _connection.User, _connection.InstanceUrl);
        }
    }
}
