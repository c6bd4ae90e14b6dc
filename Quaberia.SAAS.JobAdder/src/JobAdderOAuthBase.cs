/*
 * Runs the interactive OAuth authorization-code login against the JobAdder identity host and
 * returns the resulting token. GetAuthorizationCode first calls GetAuthorization, which shows a
 * browser dialog and pulls the code from the redirect address. It then exchanges that code at the
 * token endpoint and stamps an absolute expiry time on the result. The connection editor's Login
 * button drives this flow.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.UI;
using Quaberia.SAAS.JobAdder.Objects;

namespace Quaberia.SAAS.JobAdder
{
    public class JobAdderOAuthBase
    {
        private RestClient restClient;
        private string _clientId = string.Empty;
        private string _clientSecret = string.Empty;
        public JobAdderOAuthBase(string clientId, string clientSecret)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            restClient = new RestClient("https://id.jobadder.com/");
            restClient.SetupRestClientFromQuaberiaSettings();
        }

        /// <summary>
        /// Uses the same dialog and parsing as JobAdderConnection.GetAuthorization: the result is
        /// the text after the last '=' of the success address. It is empty if the dialog is not
        /// confirmed or the code is missing.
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
        /// When no code was obtained, returns a new AuthorizeToken that this method leaves
        /// unfilled. Otherwise it returns whatever deserialization yields, which may be null.
        /// </summary>
        public AuthorizeToken GetAuthorizationCode()
        {
            var results = new AuthorizeToken();
            var code = GetAuthorization();
            if (!string.IsNullOrEmpty(code))
            {
                var restRequest = new RestRequest("connect/token", Method.Post);

                restRequest.AddParameter("client_id", "YOUR_CLIENT_ID");
                restRequest.AddParameter("client_secret", "YOUR_CLIENT_SECRET");
                restRequest.AddParameter("grant_type", "authorization_code");
                restRequest.AddParameter("code", code);
                // Under the OAuth authorization-code grant, this redirect address has to match the
                // one sent with the authorize request.
                restRequest.AddParameter("redirect_uri", "https://www.integration.example");

                var response = restClient.ExecuteAsync(restRequest).Result;
                results = JsonConvert.DeserializeObject<AuthorizeToken>(response.Content);
                // ExpiresOn turns the relative ExpiresIn seconds into a clock time. Connect
                // compares against that time to decide when to refresh.
                if(results != null && results.ExpiresIn > 0)
                {
                    results.ExpiresOn = DateTime.Now.AddSeconds(results.ExpiresIn);
                }
            }
            return results;
        }
    }
}
