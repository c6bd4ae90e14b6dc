/*
 * Holds the user-entered settings for a Peoplevox connection and turns them into an authenticated
 * session. Open validates the four required fields, creates the per-minute RateGate, picks an HTTP
 * or HTTPS binding from the website's scheme, links the new PeoplevoxClient back to this
 * connection and authenticates. The session id taken from the reply goes into Credentials, which
 * IsOpen checks. Close clears that id, disposes the gate and shuts the client. Fields marked
 * XmlIgnore are left out of XML serialization and are set up by Open.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Xml.Serialization;

using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Common;
using Quaberia.Core.Extensions;

using Quaberia.SAAS.Peoplevox.PVXService;
using Quaberia.SAAS.Peoplevox.Properties;

namespace Quaberia.SAAS.Peoplevox
{
    [Serializable]
    [ConnectionTypeName("Peoplevox")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your website, username, password and client id.", typeof(Resources), "PeoplevoxLogo")]
    [HelpLink("peoplevox/connection.html")]
    public class PeoplevoxConnection : PersistentConnection
    {
        [DisplayName("Client ID")]
        [Description("The Client ID provided by Peoplevox.")]
        public string ClientId { get; set; }

        [DisplayName("Username")]
        [Description("The username you use to login to Peoplevox.")]
        public string Username { get; set; }

        [DisplayName("Password")]
        [Description("The password you use to login to Peoplevox.")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        [DisplayName("Website")]
        [Description("The address to your Peoplevox instance. E.g 'http://qac.peoplevox.net/{ClientId}/resources/integrationservicev4.asmx'")]
        public string Website { get; set; }

        /// <summary>
        /// Requests allowed per minute; Open passes this value to RateGate with a one-minute
        /// window, and the constructor sets it to 60.
        /// </summary>
        [DisplayName("API Rate Limit")]
        [Description("Limit the number of requests made to Peoplevox per minute.")]
        public int APIRateLimit { get; set; }

        [DisplayName("Default TimeZone")]
        [Description("A number of requests return dates in the time zone determined by the server where Peoplevox is being hosted. The default should be left unless there are issues with dates being interpreted incorrectly by Quaberia.")]
        [ConnectionPropertyTimeZoneInfoDefaultValues]
        public string TimeZoneInfoId { get; set; } = "GMT Standard Time";

        /// <summary>
        /// Semicolon-separated formats; the default lists three day-first patterns, each less
        /// precise than the one before.
        /// </summary>
        [DisplayName("Date Formats")]
        [Description("A number of requests return dates in a format that could be interpreted as either a GMT (dd/MM/yyyy) or a US (MM/dd/yyyy) date format. This is determined by the locale set up on the server where Peoplevox is being hosted. The default should be left unless there are issues with dates being interpreted incorrectly by Quaberia. Multiple date formats can be specified by separating with a ;")]
        public string DateTimeFormats { get; set; } = "dd/MM/yyyy HH:mm:ss;dd/MM/yyyy HH:mm;dd/MM/yyyy;";

        /// <summary>
        /// Hidden from the property grid; when true, PeoplevoxClient writes requests and responses
        /// to its log directory.
        /// </summary>
        [Browsable(false)]
        public bool LogRequests { get; set; }

        [XmlIgnore]
        public PeoplevoxClient Client;

        [XmlIgnore]
        public UserSessionCredentials Credentials;

        [XmlIgnore]
        public RateGate RateGate;

        /// <summary>
        /// True only while the client channel is neither closed nor closing and a non-empty session
        /// id exists. Clearing SessionId in Close is therefore enough to report closed, even before
        /// the channel has finished shutting down.
        /// </summary>
        [XmlIgnore]
        public override bool IsOpen => Client != null && Client.State != CommunicationState.Closed && Client.State != CommunicationState.Closing && !(Credentials == null) && !String.IsNullOrEmpty(Credentials.SessionId);

        public PeoplevoxConnection()
        {
            APIRateLimit = 60;
        }

        public override void Close()
        {
            // Dropping the session id makes IsOpen false straight away.
            if (Credentials != null)
            {
                Credentials.SessionId = null;
            }

            RateGate?.Dispose();
            // A faulted WCF channel throws on Close, so it is aborted instead; any other state
            // gets a normal Close.
            if (Client?.State == CommunicationState.Faulted)
            {
                Client.Abort();
            }
            else
            {
                Client?.Close();
            }
        }

        protected override bool Open(out string message)
        {
            message = String.Empty;

            if (String.IsNullOrEmpty(Username) || String.IsNullOrEmpty(Password) || String.IsNullOrEmpty(ClientId) || String.IsNullOrEmpty(Website))
            {
                message = "Please make sure you have provided valid credentials (username, password, clientId and website)";
                return false;
            }

            // Created before the client, because Authenticate waits on it; with the default limit
            // this allows 60 calls per one-minute window.
            RateGate = new RateGate(APIRateLimit, new TimeSpan(0, 1, 0));

            Uri uri;

            try
            {
                uri = new Uri(Website);
            }
            catch (UriFormatException ufe)
            {
                string msg = ufe.Message;

                // Keeps the exception text up to its last colon and appends a hint about the
                // required scheme.
                message = String.Format("{0}: {1}", msg.Substring(0, msg.LastIndexOf(':')), "You have provided an invalid website address, please make sure it starts with http:// or https://");
                return false;
            }

            if (uri.Scheme == "https")
            {
                // An https address needs BasicHttpsBinding for transport security; any other
                // scheme uses BasicHttpBinding.
                Client = new PeoplevoxClient(new BasicHttpsBinding(), new System.ServiceModel.EndpointAddress(Website));
            }
            else
            {
                Client = new PeoplevoxClient(new BasicHttpBinding(), new System.ServiceModel.EndpointAddress(Website));
            }

            // Must come before Authenticate, which reads RateGate and LogRequests through this
            // back reference.
            Client.Connection = this;

            IntegrationResponse response = Client.Authenticate(ClientId, Username, Password.Base64Encode());

            // A ResponseId other than zero means failure, and Detail then carries the reason shown
            // to the user.
            if (response.ResponseId != 0)
            {
                message = response.Detail;
                return false;
            }

            Credentials = new UserSessionCredentials();

            Credentials.ClientId = ClientId;
            // The session id is the text after the last comma in Detail: for "x,y,abc" it is
            // "abc". With no comma, LastIndexOf gives -1, so the whole of Detail is used.
            Credentials.SessionId = response.Detail.Substring(response.Detail.LastIndexOf(',') + 1);
            Credentials.UserId = 0;

            return true;
        }
    }
}
