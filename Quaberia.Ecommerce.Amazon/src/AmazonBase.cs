/*
 * Runs a shared Amazon MWS task and leaves the data export itself to each subclass's RunTask.
 * RunInternal resolves the connection into _connection, checks the enabled channels, tests the
 * connection and only then calls RunTask. ShouldProcessChannel and ShouldProcessRegion read
 * _connection, so they only work after RunInternal has set it. Upgrade migrates older serialized
 * settings into a saved AmazonConnection and channel flags. GetAuthToken, GetStringToSign,
 * GetRequestParams, Sign and UrlEncode together build, sign and post a form request that fetches
 * an MWS auth token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    [Serializable]
    public abstract class AmazonBase : Core.Task, ILicense
    {
        /// <summary>
        /// Set by RunInternal on every run and read by the channel and region checks during
        /// RunTask.
        /// </summary>
        protected AmazonConnection _connection;
        private const string AuthTokenError = "Failed generate an authorization token for the connection. Please edit the connection and enter it manually.";

        #region Constructors

        /// <summary>
        /// fileType only names the default output file; for example "export_commissions" gives
        /// "amazon_export_commissions.xml".
        /// </summary>
        public AmazonBase (string fileType)
        {
            ConnectionPointer = new Core.Connections.ConnectionPointer<AmazonConnection>();
            // The default delay between API calls is 1000 ms.
            APICallDelay = 1000;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("amazon_{0}.xml", fileType));
            Channels = new ChannelSettings ();
        }

        #endregion
        #region Properties

        [Browsable(false)]
        public QuaberiaObject MerchantId { get; set; }

        [Browsable(false)]
        public ServiceUrl Country { get; set; }

        [Browsable(false)]
        public QuaberiaObject MwsAuthToken { get; set; }

        [DisplayName("API Call Delay")]
        [Description("Specify the delay in milliseconds for API calls.")]
        [Category("Amazon Settings")]
        public int APICallDelay { get; set; }

        [DisplayName("Output File")]
        [Description("The file to save the exported records to."), Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        [Category("Export Settings")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// A proxy is used only when PROXY_ADDRESS is non-empty and PROXY_PORT is above zero;
        /// either one missing turns it off.
        /// </summary>
        [Browsable(false)]
        public bool UseProxy
        {
            get
            {
                var address = RunTime.Variables.Search("PROXY_ADDRESS");
                var port = RunTime.Variables.SearchInt("PROXY_PORT");

                return !string.IsNullOrEmpty(address) && port > 0;
            }
        }

        /// <summary>
        /// True only when both PROXY_USERNAME and PROXY_PASSWORD are non-empty.
        /// </summary>
        [Browsable(false)]
        public bool UseProxyAuthetication
        {
            get
            {
                var username = RunTime.Variables.Search("PROXY_USERNAME");
                var password = RunTime.Variables.Search("PROXY_PASSWORD");
                return !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password);
            }
        }

        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector."), Editor(typeof(ConnectionTypeEditor<AmazonConnection>), typeof(UITypeEditor))]
        [Category("Amazon Settings")]
        public Core.Connections.ConnectionPointer<AmazonConnection> ConnectionPointer { get; set; }

        [DisplayName("Channels")]
        [Description("The channels you wish to export from."), TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Amazon Settings")]
        public ChannelSettings Channels { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each failure path logs an error and returns an empty QuaberiaObject: no connection, no
        /// enabled channel, or a failed connection test. Only an exception thrown by RunTask also
        /// sets LastResult to Fail.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // This must run before RunTask, because ShouldProcessChannel and ShouldProcessRegion
            // dereference _connection.
            _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            if (_connection != null)
            {
                if (!Channels.IsAnyChannelEnabled) {
                    log.Error ("You must have one or more Amazon channels enabled to run this task.");
                } else {
                    string msg;
                    // msg is filled by the test and is logged as the reason when the test fails.
                    if (_connection.TestConnection (out msg)) {
                        try {
                            return RunTask (progress, log, input);
                        } catch (Exception ex) {
                            log.Error (ex);
                            LastResult = ResultCode.Fail;
                        }
                    } else {
                        log.Error (msg);
                    }
                }
            }
            else
            {
                log.Error("No connection to Amazon has been specified.");
            }
            return new QuaberiaObject();
        }

        /// <summary>
        /// The proxy host and port come from the same runtime variables that UseProxy checks. Proxy
        /// credentials are not passed to the client config here.
        /// </summary>
        public MarketplaceWebService.MarketplaceWebServiceClient CreateMarketplaceWebServiceClient (string url, string access, string secret)
        {
            MarketplaceWebService.MarketplaceWebServiceConfig c = new MarketplaceWebService.MarketplaceWebServiceConfig ();
            if (UseProxy)
            {
                c.ProxyHost = RunTime.Variables.Search ("PROXY_ADDRESS");
                c.ProxyPort = RunTime.Variables.SearchInt ("PROXY_PORT");
                Parent.Log.Debug(string.Format("Connecting to Amazon MWS via proxy {0}, port {1}", c.ProxyHost, c.ProxyPort), LogLevelEnum.Task);
            }
            c.ServiceURL = url;
            return new MarketplaceWebService.MarketplaceWebServiceClient (access, secret, "Quaberia", "1.0", c);
        }

        protected abstract QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input);


        /// <summary>
        /// A channel that is enabled in Channels is still skipped, with a logged error, if the
        /// connection is not valid for it. Any ServiceUrl value not listed in the switch returns
        /// false.
        /// </summary>
        public bool ShouldProcessChannel(ServiceUrl channel)
        {

            var process = false;
            switch (channel) {

                case ServiceUrl.CA:
                    process = Channels.CA;
                    break;
                case ServiceUrl.DE:
                    process = Channels.DE;
                    break;
                case ServiceUrl.ES:
                    process = Channels.ES;
                    break;
                case ServiceUrl.FR:
                    process = Channels.FR;
                    break;
                case ServiceUrl.IT:
                    process = Channels.IT;
                    break;
                case ServiceUrl.UK:
                    process = Channels.UK;
                    break;
                case ServiceUrl.US:
                    process = Channels.US;
                    break;

            }

            if (process && !_connection.IsValidForChannel(channel))
            {
                Parent.Log.Error($"Skipping the {channel} channel, the Seller ID and/or MWS Auth Token is not specified in the connection");
                process = false;
            }

            return process;
        }

        /// <summary>
        /// North America counts as enabled if CA or US is on, and its connection validity is
        /// checked against US. Every other region is checked against the European channels and
        /// validated against UK. For example, NA with only CA enabled is checked with
        /// IsValidForChannel(US).
        /// </summary>
        public bool ShouldProcessRegion(Region region) {

            var process = false;
            var channel = ServiceUrl.US;
            if (region == Region.NA) {
                process = Channels.CA || Channels.US;
                channel = ServiceUrl.US;
            
            } else {

                process = Channels.DE || Channels.ES || Channels.FR || Channels.IT || Channels.UK;
                channel = ServiceUrl.UK;

            }

            if (process && !_connection.IsValidForChannel (channel)) {
                Parent.Log.Error ($"Skipping the {region} region, the Seller ID and/or MWS Auth Token is not specified in the connection");
                process = false;
            }

            return process;
        }

        #endregion

        /// <summary>
        /// Steps run in version order, and each successful step raises serializedVersion so the
        /// next ShouldUpgrade check sees the new baseline.
        /// </summary>
        public override void Upgrade(System.Version serializedVersion)
        {

            ////Upgrade to 2.0
            var v = new System.Version("2.0.0");
            if (ShouldUpgrade(serializedVersion, v))
            {
                // Older settings kept the merchant, country and token on the task itself. This
                // step copies them into a new AmazonConnection.
                string merchantID = this.MerchantId.GetObjectValue(true, true, false);
                string mwsAuthToken = this.MwsAuthToken.GetObjectValue(true, true, false);

                AmazonConnection c = new AmazonConnection() {
                    Title = string.Format("Amazon connection to Merchant {0}", merchantID),
                    MerchantId = merchantID,
                    Country = this.Country,
                    AuthToken = mwsAuthToken
                };

                c.Upgrade(new Version("2.0.0"));
                AmazonConnection newConnection = null;
                try
                {
                    using (var cs = new Core.Connections.ConnectionService())
                    {
                        // Saving through SaveConnectionAvoidingDuplicates lets several upgraded
                        // tasks with the same merchant share one connection. The pointer is then
                        // aimed at whatever connection the service returns.
                        newConnection = (AmazonConnection)cs.SaveConnectionAvoidingDuplicates(c);
                        this.ConnectionPointer = new Core.Connections.ConnectionPointer<AmazonConnection>(newConnection);
                    }

                    // Only reached when saving succeeded. If saving failed, the version stays old
                    // and the error is only logged, so the upgrade carries on.
                    serializedVersion = v;
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                        RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the amazon connection being converted to a newer format", ex));
                    else
                    {
                        Console.WriteLine("The following error occurred which prevented the amazon connection being converted to a newer format");
                        Console.WriteLine(ex.StackTrace);
                    }
                }

                try
                {
                    // The token fetch is a separate try so that a network or service failure does
                    // not undo the saved connection. The connection is saved again only when a
                    // token was obtained.
                    if (GetAuthToken(newConnection))
                    {
                        using (var cs = new Core.Connections.ConnectionService())
                        {
                            cs.SaveConnection(newConnection);
                        }

                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Info("Successfully generated an authorization token for the connection.");
                        }
                    }
                    else if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(AmazonBase.AuthTokenError);
                    }
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(new Exception(AmazonBase.AuthTokenError, ex));
                    }
                }
            }

            ////Upgrade to 2.6
            v = new System.Version("2.6.0");
            if (ShouldUpgrade(serializedVersion, v))
            {
                using (var cs = new Core.Connections.ConnectionService())
                {
                    // A pointer that resolves to no connection leaves every channel disabled.
                    var connection = ConnectionPointer.GetConnection(cs);
                    // UK is cleared explicitly before the switch. The switch then enables only the
                    // channel that matches the connection's old single Country.
                    Channels = new ChannelSettings();
                    Channels.UK = false;

                    switch(connection?.Country) {

                        case ServiceUrl.CA:
                            Channels.CA = true;
                            break;
                        case ServiceUrl.DE:
                            Channels.DE = true;
                            break;
                        case ServiceUrl.ES:
                            Channels.ES = true;
                            break;
                        case ServiceUrl.FR:
                            Channels.FR = true;
                            break;
                        case ServiceUrl.IT:
                            Channels.IT = true;
                            break;
                        case ServiceUrl.UK:
                            Channels.UK = true;
                            break;
                        case ServiceUrl.US:
                            Channels.US = true;
                            break;

                    }
                }
                serializedVersion = v;

            }

        }

        /// <summary>
        /// The service is called only when a connection is given, its AuthToken is empty and the
        /// current time is before Consts.AuthTokenRequiredFrom. If the outer test fails (no
        /// connection, or a token already present), the result is true. If only the date test
        /// fails, the result is false.
        /// </summary>
        protected bool GetAuthToken(AmazonConnection connection)
        {
            var success = false;
            if (connection != null && string.IsNullOrEmpty(connection.AuthToken))
            {
                if (DateTime.Now < Consts.AuthTokenRequiredFrom)
                {
                    var serviceUrl = connection.GetUrl(connection.Country) + "/Sellers/2011-07-01";
                    var parameters = new Dictionary<string, string>();
                    // Keys are added in ordinal sort order (AWSAccessKeyId, Action, SellerId, ...
                    // Version). The string to sign takes them in enumeration order without
                    // sorting.
                    parameters.Add("AWSAccessKeyId", UrlEncode(connection.GetAccessKey(connection.Country), false));
                    parameters.Add("Action", UrlEncode("GetAuthToken", false));
                    parameters.Add("SellerId", UrlEncode(connection.MerchantId, false));
                    parameters.Add("SignatureMethod", UrlEncode("HmacSHA256", false));
                    parameters.Add("SignatureVersion", UrlEncode("2", false));
                    // The timestamp uses UTC and the invariant culture so its format does not
                    // depend on the machine's locale.
                    parameters.Add("Timestamp", UrlEncode(DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture), false));
                    parameters.Add("Version", UrlEncode("2011-07-01", false));

                    // The signature covers every parameter except itself. It is added afterwards
                    // and URL-encoded, because Base64 can contain '+', '/' and '='.
                    var signature = Sign(GetStringToSign(parameters, serviceUrl), connection.GetSecretKey(connection.Country));
                    parameters.Add("Signature", UrlEncode(signature));

                    // The body uses the same key=value&... text that was signed, now with
                    // Signature added at the end.
                    var requestParams = GetRequestParams(parameters);

                    var webRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
                    webRequest.Method = "POST";
                    webRequest.UserAgent = string.Format("{0}/{1} (Language=C#)", "Quaberia", "1.0");
                    webRequest.ContentType = "application/x-www-form-urlencoded; charset=utf-8";

                    var encoding = new UTF8Encoding();
                    var requestBytes = encoding.GetBytes(requestParams);
                    webRequest.ContentLength = requestBytes.Length;

                    using (var requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(requestBytes, 0, requestBytes.Length);
                    }

                    // GetResponse throws a WebException on an HTTP error status; in Upgrade that
                    // is caught and logged as the auth-token error.
                    using (var xmlReader = XmlReader.Create(webRequest.GetResponse().GetResponseStream()))
                    {
                        var xmlDocument = new XmlDocument();
                        xmlDocument.Load(xmlReader);

                        var nsMgr = new XmlNamespaceManager(xmlDocument.NameTable);
                        nsMgr.AddNamespace("ns", "https://mws.amazonservices.com/Sellers/2011-07-01");
                        // The token is found through the Sellers 2011-07-01 namespace; a response
                        // in any other namespace yields null here.
                        var mwsAuthToken = xmlDocument.SelectSingleNode("ns:GetAuthTokenResponse/ns:GetAuthTokenResult/ns:MWSAuthToken", nsMgr);
                        if (mwsAuthToken != null)
                        {
                            connection.AuthToken = mwsAuthToken.InnerText;
                            success = true;
                        }
                        else if (RunTime.CanLog)
                        {
                            // When no token is returned, the service's ErrorResponse message is
                            // logged if one is present. Otherwise the method returns false
                            // silently.
                            var message = xmlDocument.SelectSingleNode("ns:ErrorResponse/ns:Error/ns:Message", nsMgr);
                            if (message != null)
                            {
                                RunTime.ActiveWorkflow.Log.Error(message.InnerText);
                            }
                        }
                    }
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Builds the four newline-separated parts that are signed: the verb POST, the lowercased
        /// host, the path (or "/") and the joined parameters. For a URL ending in
        /// /Sellers/2011-07-01, the third part is "/Sellers/2011-07-01".
        /// </summary>
        protected string GetStringToSign(Dictionary<string, string> parameters, string serviceUrl)
        {
            var sb = new StringBuilder();
            var delimiter = '\n';
            var uri = new Uri(serviceUrl);

            sb.Append("POST");
            sb.Append(delimiter);
            sb.Append(uri.Host.ToLower());
            sb.Append(delimiter);
            sb.Append(!string.IsNullOrEmpty(uri.PathAndQuery) ? uri.PathAndQuery : "/");
            sb.Append(delimiter);
            sb.Append(GetRequestParams(parameters));

            return sb.ToString();
        }

        /// <summary>
        /// Values are written as given, with no encoding of their own, so callers must pass them
        /// already URL-encoded. A null value produces "key=" with nothing after it.
        /// </summary>
        private string GetRequestParams(Dictionary<string, string> parameters)
        {
            var sb = new StringBuilder();
            var first = true;
            foreach (var key in parameters.Keys)
            {
                // The separator goes before every pair except the first, so there is no leading or
                // trailing '&'.
                if (!first) sb.Append("&");

                var value = parameters[key];
                if (value != null)
                {
                    sb.Append(key + "=" + value);
                }
                else
                {
                    sb.Append(key + "=");
                }
                first = false;
            }

            return sb.ToString();
        }

        /// <summary>
        /// A null secret key is treated as an empty key. The HMAC-SHA256 of the UTF-8 data is
        /// returned as Base64.
        /// </summary>
        protected static string Sign(string data, string secretKey)
        {
            secretKey = secretKey ?? "";

            var encoding = new UTF8Encoding();
            var bytes = encoding.GetBytes(secretKey);

            using (var hmac = new HMACSHA256(bytes))
            {
                var hash = hmac.ComputeHash(encoding.GetBytes(data));
                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// After EscapeDataString, the result is adjusted toward RFC 3986: '*', '\'' and '!' are
        /// percent-encoded and '~' is left literal. With path set to true, slashes are restored, so
        /// "x/y" stays "x/y" instead of "x%2Fy".
        /// </summary>
        private static String UrlEncode(String value, bool path = false)
        {
            try 
            {
                value = Uri.EscapeDataString(value);
            } 
            catch (NotSupportedException ex) 
            {
                // The encoding failure is rethrown as a SystemException that keeps the original as
                // its inner exception.
                throw new SystemException("Unsupported encoding", ex);
            }
            value = value.Replace("*", "%2A");
            value = value.Replace("%7E", "~");
            value = value.Replace("'", "%27");
            value = value.Replace("!", "%21");
            if (path)
            {
                value = value.Replace("%2F", "/");
            }
            return value;
        }
    }
}
