/*
 * Describes a GitHub connection by username and API key and checks it by calling the API's /user
 * endpoint. TestConnection first requires both credentials, then builds a GitHubClient from this
 * connection, so the client's basic authentication uses these two values. A successful call stores
 * the returned user in User; every failure becomes an error message and false rather than an
 * exception.
 */
using RestSharp;
using System.ComponentModel.DataAnnotations.Schema;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.Core.GitHub
{
    [ConnectionTypeName("GitHub")]
    [ConnectionEditor(typeof(GenericConnectionEditor), new object[] { "Please enter your GitHub username and API key.", typeof(Properties.Resources), "GitHubLogo" })]
    public class GitHubConnection : Connection
    {
        #region Properties

        public string Username { get; set; }

        [System.ComponentModel.DisplayName("API Key")]
        public string APIKey { get; set; }

        // Has no setter, so ShouldDisplayProperty hides it from the property explorer.
        public string ProductHeader
        {
            get { return "Quaberia.Workflow"; }
        }

        [System.ComponentModel.Browsable(false)] // exclude property in property explorer
        public Model.User User { get; set; } = new Model.User();

        #endregion

        #region Validation

        private bool IsValid()
        {
            return !string.IsNullOrEmpty(Username)
                && !string.IsNullOrEmpty(APIKey);
        }

        #endregion

        #region Connection

        // On success the authenticated user from /user is stored in User. Missing credentials
        // return false with the default message and make no request.
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = "Please make sure you provide a Username and API Key.";

            // validate connection is ready to test
            if (IsValid())
            {
                GitHubClient client = new GitHubClient(this);
                try
                {
                    var response = client.Execute<Model.User>(new GitHubRestRequest("/user"));
                    // Execute returns 404, 201 and 302 without throwing, so those reach the next
                    // line and report the response body.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK) { User = response.Data; return true; }
                    errorMsg = "There was a problem connecting to GitHub: " + response.Content;
                }
                catch (System.Exception ex)
                {
                    // Other failing status codes throw from Execute, often carrying GitHub's own
                    // message.
                    errorMsg = "There was a problem connecting to GitHub: " + ex.Message;
                }
            }

            return false;
        }

        #endregion
    }
}
