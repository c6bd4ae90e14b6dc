/*
 * Stores the username, password, security token, environment and API version for a SOAP Salesforce
 * connection, and opens a session with them. Open checks the details, logs in at the login or test
 * endpoint, then points the service at the server URL that login returned and attaches the session
 * ID. IsOpen and SessionId read that session header. Close disposes the service and clears the
 * instance, so the connection must be opened again before further use.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.SAAS.SalesForce.com.salesforce;
using Quaberia.SAAS.SalesForce.Properties;

namespace Quaberia.SAAS.SalesForce.Objects
{
    [ConnectionTypeName("Salesforce (Bulk)")]
    [ConnectionEditor(typeof(Quaberia.Core.Connections.GenericConnectionEditor), "Please enter you Salesforce details", typeof(Resources), "SalesforceLogo")]
    [HelpLink("salesforce/bulk-operation.html")]
    public class SalesforceDetails : PersistentConnection
    {
        #region Public Members
        [WorkflowVariableKey("Salesforce.Username")]
        public string Username { get; set; }

        [PasswordPropertyText(true)]
        [WorkflowVariableKey("Salesforce.Password")]
        public string Password { get; set; }

        [PasswordPropertyText(true)]
        [WorkflowVariableKey("Salesforce.Token")]
        public string Token { get; set; }

        [WorkflowVariableKey("Salesforce.BulkApiEnvironment")]
        public EnvironmentEnum Environment { get; set; }

        /// <summary>
        /// These values are offered as choices in the editor; Open only checks that the text parses
        /// as a number.
        /// </summary>
        [DisplayName("API Version")]
        [DefaultValues("39.0,40.0,41.0,42.0,43.0,44.0,45.0,46.0,47.0")]
        public string ApiVersion { get; set; }

        /// <summary>
        /// Created by Open once the details pass validation, and disposed and set to null by Close.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public SforceService SFService { get; private set; }

        /// <summary>
        /// The scheme and host of the server URL returned by login, without path or port. Close
        /// sets it back to null.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string Instance { get; private set; }

        /// <summary>
        /// Empty when there is no service or no session header, and that is what makes IsOpen
        /// false.
        /// </summary>
        public string SessionId
        {
            get
            {
                if (SFService != null && SFService.SessionHeaderValue != null)
                    return SFService.SessionHeaderValue.sessionId;

                return string.Empty;
            }
        }

        public override bool IsOpen => !string.IsNullOrEmpty(SessionId);
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults to the Live environment and API version 47.0. Credentials start empty, so
        /// IsValid fails until they are filled in.
        /// </summary>
        public SalesforceDetails()
        {
            Username = string.Empty;
            Password = string.Empty;
            Token = string.Empty;
            Environment = EnvironmentEnum.Live;
            ApiVersion = "47.0";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Requires username, password, token and API version to be non-empty. Environment is not
        /// checked, because every value maps to an endpoint.
        /// </summary>
        public bool IsValid()
        {
            bool Result = true;

            if (string.IsNullOrEmpty(Username) ||
                string.IsNullOrEmpty(Password) ||
                string.IsNullOrEmpty(Token) ||
                string.IsNullOrEmpty(ApiVersion))
                Result = false;

            return Result;
        }

        /// <summary>
        /// Only Live maps to the login host; every other environment value uses the test host. The
        /// API version forms the last path segment.
        /// </summary>
        public string GetEndpoint()
        {
            return string.Format("https://{0}.salesforce.com/services/Soap/u/{1}", Environment == EnvironmentEnum.Live ? "login" : "test", ApiVersion);
        }

        /// <summary>
        /// Returns false with a message when details are missing, the API version is not a number,
        /// or the password has expired. Any exception thrown by login is not caught here. After an
        /// expired-password reply the service object remains but has no session header, so IsOpen
        /// stays false.
        /// </summary>
        protected override bool Open(out string message)
        {
            bool Result = false;

            if (IsValid())
            {
                double APIVersionNumber;
                if (double.TryParse(ApiVersion, out APIVersionNumber))
                {
                    SFService = new SforceService();
                    SFService.Url = GetEndpoint();
                    // The SOAP login takes the password with the security token appended, e.g.
                    // password "abc" and token "XYZ" are sent as "abcXYZ".
                    var Response = SFService.login(Username, string.Format("{0}{1}", Password, Token));
                    if (!Response.passwordExpired)
                    {
                        Result = true;
                        var LoginUri = new Uri(Response.serverUrl);
                        Instance = string.Format("{0}://{1}", LoginUri.Scheme, LoginUri.Host);
                        // Later calls must go to the server URL returned by login, not the login
                        // endpoint, and must carry the session ID in the header.
                        SFService.Url = Response.serverUrl;
                        SFService.SessionHeaderValue = new SessionHeader();
                        SFService.SessionHeaderValue.sessionId = Response.sessionId;
                        message = "Successfully connected to Salesforce.";
                    }
                    else
                        message = "Your password or token has expired.";
                }
                else
                    message = "The API version is not valid, expected a number.";
            }
            else
                message = "You have not provided all of the required information.";

            return Result;
        }

        /// <summary>
        /// Does nothing if the connection was never opened. Otherwise it disposes the service,
        /// after which SessionId is empty and IsOpen is false.
        /// </summary>
        public override void Close()
        {
            if (SFService != null)
            {
                SFService.Dispose();
                SFService = null;
                Instance = null;
            }
        }

        /// <summary>
        /// Identity rests on the credentials alone, so two details that differ only in environment
        /// or API version are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is SalesforceDetails))
                return false;

            var X = (SalesforceDetails)obj;
            return X.Username == Username &&
                   X.Password == Password &&
                   X.Token == Token;
        }

        /// <summary>
        /// Hashing the username alone stays consistent with Equals, because equal details always
        /// share a username; a null username gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (Username == null)
                return 0;

            return Username.GetHashCode();
        }
        #endregion
    }
}
