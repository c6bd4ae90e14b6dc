/*
 * Holds the OAuth token for a JobAdder account and keeps it current. The token is obtained by the
 * login flow in the connection editor and stored in Token. Connect later checks the token,
 * refreshes it at the identity host's token endpoint when it is close to expiry, saves the
 * refreshed connection and builds a JobAdderApiClient from this object. TestConnection and IsValid
 * only check that an access token string is present; they make no request.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.SAAS.JobAdder.ApiClient;
using Quaberia.SAAS.JobAdder.Objects;
using Quaberia.SAAS.JobAdder.UI;

namespace Quaberia.SAAS.JobAdder
{
    [Serializable]
    [ConnectionTypeNameAttribute("Job Adder")]
    [ConnectionEditorAttribute(typeof(JobAdderConnectionEditor))]
    [HelpLinkAttribute("jobadder/connection.html")]
    public class JobAdderConnection : Connection
    {
        /// <summary>
        /// Points at the identity host, not the data API, and is used only for the refresh-token
        /// request. The constructor applies the shared client settings to it.
        /// </summary>
        private RestClient restClient = new RestClient("https://id.jobadder.com/");
        public AuthorizeToken Token { get; set; }

        public JobAdderConnection()
        {
            restClient.SetupRestClientFromQuaberiaSettings();
        }

        /// <summary>
        /// Succeeds only when an access token is present. Expiry is not checked here; refreshing is
        /// left to Connect.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;

            if (IsValid())
            {
                return true;
            }
            errorMsg = "You must log in to Job Adder to obtain a token";
            return false;
        }

        internal JobAdderApiClient Connect(ILog log, IConnectionService connectionService)
        {
            if (IsValid())
            {
                // Refresh the token when it is about to expire and save the connection.
                if (DateTime.Now.AddMinutes(5) >= Token.ExpiresOn)
                {
                    // Refreshing starts five minutes early. With ExpiresOn at 10:03 and the clock
                    // at 10:00, 10:05 >= 10:03 holds, so the token is refreshed.
                    log.Debug($"Token expired (Expiry time : {Token.ExpiresOn}).");
                    RefreshAuthorizationCode();
                    // Saving right after the refresh persists the new token, so later runs start
                    // from it rather than from the replaced one.
                    connectionService.SaveConnection(this);
                }

                return new JobAdderApiClient(this);
            }
            // Reached when no access token is stored. RunInternal in JobAdderBase does not catch
            // this exception.
            throw new ConnectionException(
                "Invalid connection to Job Adder.", this);
        }

        // Checks whether the connection holds an access token.
        internal bool IsValid()
        {
            if (!string.IsNullOrEmpty(Token?.AccessToken))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the login page in a browser dialog and returns the authorization code. It returns
        /// an empty string when the dialog is not confirmed, and also when the final address
        /// carries no code.
        /// </summary>
        public string GetAuthorization()
        {
            var returnCode = string.Empty;
            var browser = new BrowserDialog
            {
                CallbackUrl = "?code=",
                Url = "https://id.jobadder.com/connect/authorize?response_type=code&client_id=YOUR_CLIENT_ID&scope=read write offline_access&redirect_uri=https://www.integration.example"
            };

            browser.ShowDialog();

            if (browser.DialogResult == DialogResult.OK)
            {
                var uri = browser.SuccessUri.ToString();

                if (uri.Contains("?code="))
                {
                    // Takes everything after the last '='. For a success address ending in
                    // ?code=abc123, the result is abc123.
                    var startIndex = uri.LastIndexOf("=") + 1;
                    returnCode = uri.Substring(startIndex, uri.Length - startIndex);
                }
                else
                {
                    MessageBox.Show(@"Connection Error, please try again.");
                }
            }

            return returnCode;
        }

        /// <summary>
        /// The Token is replaced only when the response carries an access token. Reading
        /// .Result blocks the calling thread until the response arrives.
        /// </summary>
        public void RefreshAuthorizationCode()
        {
            var refreshToken = new AuthorizeToken();
          
            // The check is on the access token, although the request sends only the refresh token.
            // With no access token, Token is left unchanged.
            if (!string.IsNullOrEmpty(Token.AccessToken))
            {
                var restRequest = new RestRequest("connect/token", Method.Post);

                restRequest.AddParameter("client_id", "YOUR_CLIENT_ID");
                restRequest.AddParameter("client_secret", "YOUR_CLIENT_SECRET");
                restRequest.AddParameter("grant_type", "refresh_token");
                restRequest.AddParameter("refresh_token", Token.RefreshToken);

                var response = restClient.ExecuteAsync(restRequest).Result;
                // If the body is not a token, deserialization can yield null or a token without an
                // AccessToken. The check below then leaves Token as it was.
                refreshToken = JsonConvert.DeserializeObject<AuthorizeToken>(response.Content);

                if (!string.IsNullOrEmpty(refreshToken?.AccessToken))
                {
                    // ExpiresIn is in seconds, so 3600 gives an ExpiresOn one hour after now. With
                    // zero or less, ExpiresOn keeps whatever value deserialization gave it.
                    if (0 < refreshToken.ExpiresIn)
                    {
                        refreshToken.ExpiresOn = DateTime.Now.AddSeconds(refreshToken.ExpiresIn);
                    }

                    Token = refreshToken;
                    // Logs through the active workflow, not through the log that was passed to
                    // Connect.
                    RunTime.ActiveWorkflow.Log.Debug($"Token refreshed (Expiry time : {Token.ExpiresOn}).");
                }
            }
        }
    }
}
