/*
 * Connection editor that gets OAuth tokens through a browser dialog, lists the businesses the
 * account can reach, and writes the chosen business into the connection. The Connection setter has
 * to run before either button is used, because both handlers dereference the stored connection.
 * Logging in stores the token response and then refreshes the business list. The getter copies the
 * selected list item into BusinessId and BusinessName each time it is read.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using WeltaFen.SageOne.Api;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.UserAccount;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;

namespace WeltaFen.SageOne.UI
{
    public partial class SageOneConnectionEditor : UserControl, IConnectionEditor
    {
        /// <summary>
        /// This is set only through the Connection setter, and the login and refresh handlers then
        /// change it in place.
        /// </summary>
        private SageOneConnection SageOneConnection;

        public SageOneConnectionEditor()
        {
            this.InitializeComponent();
        }

        #region IConnectionEditor
        public Connection Connection
        {
            get
            {
                // The selection is applied when the connection is read. With nothing selected,
                // BusinessId and BusinessName keep their current values.
                if (this.lbBusiness.SelectedItem != null)
                {
                    var business = (Api.Objects.UserAccount.Business)this.lbBusiness.SelectedItem;
                    this.SageOneConnection.BusinessId = business.id;
                    this.SageOneConnection.BusinessName = business.displayed_as;
                }

                this.expiryNotificationControl.SetExpiryInfo(this.SageOneConnection);
                return this.SageOneConnection;
            }
            set
            {
                // Any other connection type is ignored, which leaves the editor's current state
                // unchanged.
                if (value is SageOneConnection)
                {
                    this.SageOneConnection = (value as SageOneConnection);
                    this.tbRefresh.Text = this.SageOneConnection.AccessTokenResponse.refresh_token;
                    // The null-conditional leaves the box empty when there is no refresh token
                    // expiry; otherwise it shows day/month/year with 24-hour time.
                    this.tbExpires.Text = this.SageOneConnection.AccessTokenResponse.refresh_token_expires?.ToString("dd/MM/yyyy HH:mm:ss");
                    if (!String.IsNullOrEmpty(this.SageOneConnection.BusinessId))
                    {
                        // The saved business is shown as a single item built from the stored id
                        // and name, so it appears selected without calling the API.
                        var business = new Api.Objects.UserAccount.Business { id = this.SageOneConnection.BusinessId, displayed_as = this.SageOneConnection.BusinessName };
                        this.lbBusiness.Items.Add(business);
                        this.lbBusiness.SelectedItem = business;
                    }

                    this.expiryNotificationControl.LoadExpiryInfo(this.SageOneConnection);
                }
            }
        }

        public Bitmap Logo
        {
            get
            {
                return Properties.Resources.SageOneAccountsLogo;
            }
        }

        public string Message
        {
            get { return "Please sign in to Sage Business Cloud Accounting to generate a token, then select which business to access."; }
        }
        #endregion

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // A new random state value is created for each login and later compared with the state
            // returned in the callback.
            string guid = Guid.NewGuid().ToString();
            var requestUrl = String.Format("https://www.sageone.com/oauth2/auth/central?filter=apiv3.1&response_type=code&client_id={0}&redirect_uri={1}&scope=full_access&state={2}", "YOUR_CLIENT_ID", "https://callback.example/", guid);
            var oauthDialog = new BrowserDialog()
            {
                CallbackUrl = "https://callback.example/",
                Url = requestUrl,
                ShowUrl = true
            };

            oauthDialog.ShowDialog();
            // Only an OK dialog result moves on to the code exchange; any other result shows the
            // sign-in error.
            if (oauthDialog.DialogResult == DialogResult.OK)
            {
                try
                {
                    string authCode = System.Web.HttpUtility.ParseQueryString(oauthDialog.SuccessUri.Query).Get("code");
                    string state = System.Web.HttpUtility.ParseQueryString(oauthDialog.SuccessUri.Query).Get("state");
                    // Both a non-empty code and a matching state are needed. Otherwise an error is
                    // shown and the connection's tokens stay as they were.
                    if (!string.IsNullOrEmpty(authCode) && state == guid)
                    {
                        // Exchanging the code can throw, and the catch below reports that in a
                        // message box.
                        var response = AuthenticationHelper.GetAccessToken(authCode);

                        this.SageOneConnection.AccessTokenResponse = response;
                        this.tbRefresh.Text = this.SageOneConnection.AccessTokenResponse.refresh_token;
                        this.tbExpires.Text = this.SageOneConnection.AccessTokenResponse.refresh_token_expires.Value.ToString("dd/MM/yyyy HH:mm:ss");
                        // The handler never reads its sender or arguments, so passing nulls simply
                        // reloads the businesses using the new token.
                        btnRefreshBusinesses_Click(null, null);
                    }
                    else
                        MessageBox.Show(this, "Failed to retrieve an authorization code, please check your details and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, String.Format("There was a problem authenticating with {0}: {1}", "Sage Business Cloud Accounting", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                MessageBox.Show(this, "You must successfully sign into Sage Business Cloud Accounting and authenticate the Quaberia application to use tasks pertaining to this connection.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnRefreshBusinesses_Click(object sender, EventArgs e)
        {
            try
            {
                using (var service = new ConnectionService())
                {
                    // The old id is remembered so the same business can be reselected if it still
                    // appears. The business fields are cleared first and are set again only when
                    // an item is selected and the connection is read.
                    string oldBusinessId = this.SageOneConnection.BusinessId;
                    this.SageOneConnection.BusinessId = this.SageOneConnection.BusinessName = null;
                    // This sends a GET for "businesses" with no query parameters. If it throws,
                    // the list keeps its previous items while the business fields stay cleared.
                    ListResponse<Business> response = this.SageOneConnection.Connect(service).Get<ListResponse<Business>>("businesses", new NameValueCollection());
                    this.lbBusiness.Items.Clear();
                    foreach (Business business in response.items)
                    {
                        this.lbBusiness.Items.Add(business);
                        if (!String.IsNullOrEmpty(oldBusinessId))
                            if (business.id == oldBusinessId)
                                this.lbBusiness.SelectedItem = business;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was a problem getting the list of businesses: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
