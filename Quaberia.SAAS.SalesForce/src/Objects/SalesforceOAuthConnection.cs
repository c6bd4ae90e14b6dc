/*
 * Holds a Salesforce OAuth connection: the saved refresh token, instance URL, environment and API
 * version, plus organisation and user names. Open exchanges the refresh token for an access token
 * by posting a form-encoded refresh_token grant to the environment's token URL through HttpTask,
 * then reads access_token from the JSON reply. IsOpen means an access token is held. Close only
 * forgets the access token, so the connection can be opened again from the saved refresh token.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Internet.Http;
using Quaberia.SAAS.SalesForce.com.salesforce;
using Quaberia.SAAS.SalesForce.UI;

namespace Quaberia.SAAS.SalesForce.Objects
{
    [ConnectionTypeName("Salesforce")]
    [ConnectionEditor(typeof(SalesforceOAuthConnectionEditor))]
    [HelpLink("salesforce/connection.html")]
    public class SalesforceOAuthConnection : PersistentConnection
    {
        #region Public Members
        [PasswordPropertyText(true), WorkflowVariableKey("Salesforce.RefreshToken")]
        public string RefreshToken { get; set; }

        [WorkflowVariableKey("Salesforce.InstanceUrl")]
        public string InstanceUrl { get; set; }

        [WorkflowVariableKey("Salesforce.Environment")]
        public EnvironmentEnum Environment { get; set; }

        /// <summary>
        /// Must parse as a number for Open to go ahead, but Open does not put it in the token
        /// request.
        /// </summary>
        public string ApiVersion { get; set; }

        public string Organisation { get; set; }

        public string User { get; set; }

        /// <summary>
        /// The access token is never saved; it must be fetched again after each load by Open (the
        /// editor's sign-in sets the one its code gave).
        /// </summary>
        [XmlIgnore]
        public string AccessToken { get; internal set; }

        public override bool IsOpen => !string.IsNullOrEmpty(AccessToken);

        /// <summary>
        /// The token endpoint that Open posts to. Only Live and Sandbox have one; any other
        /// environment gives an empty string.
        /// </summary>
        public string LoginUrl
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentEnum.Live:
                        return String.Format("https://{0}.salesforce.com/services/oauth2/token", "login");

                    case EnvironmentEnum.Sandbox:
                        return String.Format("https://{0}.salesforce.com/services/oauth2/token", "test");

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The authorization endpoint for the same two environments, with the same empty-string
        /// fallback.
        /// </summary>
        public string AuthUrl
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentEnum.Live:
                        return String.Format("https://{0}.salesforce.com/services/oauth2/authorize", "login");

                    case EnvironmentEnum.Sandbox:
                        return String.Format("https://{0}.salesforce.com/services/oauth2/authorize", "test");

                    default:
                        return String.Empty;
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults to Live and API version 48.0, with empty tokens and URL, so IsValid fails until
        /// a sign-in fills RefreshToken and InstanceUrl.
        /// </summary>
        public SalesforceOAuthConnection()
        {
            AccessToken = string.Empty;
            RefreshToken = string.Empty;
            InstanceUrl = string.Empty;
            Environment = EnvironmentEnum.Live;
            ApiVersion = "48.0";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Requires a refresh token, an instance URL and an API version to be non-empty.
        /// </summary>
        public bool IsValid()
        {
            var Result = true;

            if (string.IsNullOrEmpty(RefreshToken) ||
                string.IsNullOrEmpty(InstanceUrl) ||
                string.IsNullOrEmpty(ApiVersion))
                Result = false;

            return Result;
        }

        /// <summary>
        /// Returns false with a message when there are no sign-in details, the API version is not a
        /// number, or the HTTP result is unsuccessful. On success only AccessToken changes;
        /// RefreshToken and InstanceUrl keep their saved values.
        /// </summary>
        protected override bool Open(out string message)
        {
            var Result = false;

            if (IsValid())
            {
                double APIVersionNumber;
                if (double.TryParse(ApiVersion, out APIVersionNumber))
                {
                    // The body is a set of key=value pairs joined by &, matching the
                    // form-urlencoded Content-Type header set below.
                    StringBuilder Request = new StringBuilder();
                    Request.Append("refresh_token=" + this.RefreshToken + "&");
                    Request.Append("grant_type=refresh_token&");
                    Request.Append("client_id=YOUR_CLIENT_ID&");
                    Request.Append("client_secret=YOUR_CLIENT_SECRET&");
                    Request.Append("redirect_uri = https://oauth-callback.example");

                    HttpTask HttpTask = new HttpTask();
                    HttpTask.Url = LoginUrl;
                    HttpTask.Input = Request.ToString();
                    HttpTask.Method = HttpMethod.POST;
                    HttpTask.HeaderValues.Add(new Variable("Content-Type", "application/x-www-form-urlencoded"));

                    QuaberiaObject Response;
                    // The log service lasts only for this request; HttpTask.Run reports through it
                    // and through a NullProgress.
                    using (LogService Log = new LogService())
                    {
                        Response = HttpTask.Run(new NullProgress(), Log);
                    }

                    // Success is judged from LastResult, not from the reply content. The reply is
                    // then cast to a string and parsed as JSON into a TokenResponse.
                    if (HttpTask.LastResult.Success())
                    {
                        var X = new JavaScriptSerializer();

                        TokenResponse MyTokenResponse = X.Deserialize<TokenResponse>((string)Response);

                        // Only access_token is kept from the reply.
                        AccessToken = MyTokenResponse.access_token;
                        message = "Successfully connected to Salesforce.";
                        Result = true;
                    }
                    else
                        message = "An error occurred when requesting the access token from Salesforce. Check the application log for more information.";
                }
                else
                    message = "The API version is not valid, expected a number.";
            }
            else
                message = "You have not signed in to Salesforce and granted Quaberia access to your organization.";

            return Result;
        }

        /// <summary>
        /// RefreshToken is kept, so a later Open can fetch a new access token without signing in
        /// again.
        /// </summary>
        public override void Close()
        {
            AccessToken = string.Empty;
        }

        /// <summary>
        /// Two connections are equal when their refresh token and environment match; instance URL,
        /// API version and access token are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is SalesforceOAuthConnection))
                return false;

            var X = (SalesforceOAuthConnection)obj;
            return X.RefreshToken == RefreshToken &&
                   X.Environment == Environment;
        }

        /// <summary>
        /// Hashes the refresh token only, which stays consistent with Equals; a null token gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (RefreshToken == null)
                return 0;

            return RefreshToken.GetHashCode();
        }
        #endregion
    }
}
