using System;
using System.Web;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.UI;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.UI
{
    /// <summary>
    /// Edits a Sage 200 Online connection: the edition, the site and company, and the tokens that
    /// signing in to Sage gave. Sign In opens Sage's sign-in in a browser dialog, exchanges the code
    /// for the tokens and fills in the site and company that the user reaches.
    /// </summary>
    public class Sage200OnlineConnectionEditor : GenericConnectionEditor
    {
        private readonly Button btnSignIn = new Button { Name = "btnSignIn", Text = "Sign In", Dock = DockStyle.Bottom };

        public Sage200OnlineConnectionEditor()
            : base("Sign in to Sage and select the site and company of your Sage 200 Online account.")
        {
            btnSignIn.Click += btnSignIn_Click;
            Controls.Add(btnSignIn);
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                // The values entered so far (the edition) are kept.
                var connection = (Sage200OnlineConnection)Connection;
                var state = Guid.NewGuid().ToString("N");

                using (var browserForm = new BrowserDialog())
                {
                    browserForm.CallbackUrl = Consts.Api.RedirectUri;
                    browserForm.Url = string.Format("{0}?response_type=code&client_id={1}&redirect_uri={2}&scope={3}&audience={4}&state={5}", Consts.Api.AuthorizationEndpoint, Consts.Api.ClientId,
                        Uri.EscapeDataString(Consts.Api.RedirectUri), Uri.EscapeDataString(Consts.Api.Scope), Uri.EscapeDataString(Consts.Api.Audience), state);
                    browserForm.ShowDialog();

                    if (browserForm.DialogResult == DialogResult.OK)
                    {
                        var query = HttpUtility.ParseQueryString(browserForm.SuccessUri.Query);
                        if (query["state"] != state)
                            throw new Exception("The sign-in did not come back from the request this editor sent.");

                        connection.UpdateToken(new OAuthHelper().ExchangeCodeForToken(query["code"]), true);

                        var site = new Sage200OnlineApiClient(connection).Get<Site>(Consts.Api.Resource.Sites)[0];
                        connection.SiteId = site.site_id;
                        connection.CompanyId = site.company_id;
                        connection.CompanyName = site.company_name;

                        // The dialog's host saves the connection; the form is filled again from it.
                        Connection = connection;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Sage 200 Online Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
