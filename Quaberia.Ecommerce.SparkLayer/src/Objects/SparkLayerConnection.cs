/*
 * Holds the site, environment and client credentials for a SparkLayer connection and caches an
 * OAuth access token together with the time it expires. GetAccessToken returns the cached token
 * while it is still valid and otherwise fetches a new one through OAuthHelper and stores it with
 * SetToken. IsOpen reports whether a cached token exists and has not yet expired. Open reports a
 * failed token fetch as a message rather than an exception, and Close clears the cached token so
 * that the next request fetches a new one.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.SparkLayer.Api;
using Quaberia.Ecommerce.SparkLayer.Model;

namespace Quaberia.Ecommerce.SparkLayer.Objects
{
    [Serializable]
    [ConnectionTypeName("SparkLayer")]
    [ConnectionEditor(typeof(GenericConnectionEditor),
        "Please enter your Site ID, Environment, Client ID and Client Secret", typeof(Properties.Resources), "SparkLayerLogo")]
    public class SparkLayerConnection : PersistentConnection
    {
        [DisplayName("Site ID")]
        public string SiteId { get; set; }

        public EnvironmentEnum Environment { get; set; }

        [DisplayName("Client ID")]
        public string ClientId { get; set; }

        [DisplayName("Client Secret")]
        [PasswordPropertyText(true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// The token and its expiry are private and hidden from the property editor, so they are
        /// never entered by the user and only change through SetToken and Close.
        /// </summary>
        [Browsable(false)]
        private string AccessToken { get; set; }

        [Browsable(false)]
        private DateTime AccessTokenExpiry { get; set; }

        /// <summary>
        /// Any environment other than Live uses the test host, so each value added to
        /// EnvironmentEnum later also goes to test.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                return Environment != EnvironmentEnum.Live
                    ? "https://test.app.sparklayer.io/"
                    : "https://app.sparklayer.io/";
            }
        }

        public override bool IsOpen
        {
            get { return !String.IsNullOrEmpty(AccessToken) && DateTime.UtcNow < AccessTokenExpiry; }
        }

        public SparkLayerConnection()
        {
            SiteId = String.Empty;
            Environment = EnvironmentEnum.Live;
            ClientId = String.Empty;
            ClientSecret = String.Empty;
            AccessToken = String.Empty;
            // MinValue makes IsOpen false and forces the first GetAccessToken call to fetch a
            // token.
            AccessTokenExpiry = DateTime.MinValue;
        }

        /// <summary>
        /// Failures in GetAccessToken come back as false with the wrapped message, which already
        /// names the site ID.
        /// </summary>
        protected override bool Open(out string message)
        {
            try
            {
                GetAccessToken();
                message = null;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        public string GetAccessToken()
        {
            // A new token is fetched only when none is cached or the stored expiry has passed.
            // Otherwise the cached token is returned without a network call.
            if (String.IsNullOrEmpty(AccessToken) || DateTime.UtcNow > AccessTokenExpiry)
            {
                try
                {
                    var tokenResponse = OAuthHelper.GetAccessToken(BaseUrl, SiteId, ClientId, ClientSecret);
                    SetToken(tokenResponse);
                }
                catch (Exception ex)
                {
                    // The message names the site and keeps the underlying message, and Open passes
                    // it on to the caller as text.
                    throw new Exception("Failed to generate an access token for the SparkLayer site '" + SiteId + "': " + ex.Message);
                }
            }

            return AccessToken;
        }

        /// <summary>
        /// For example, an ExpiresIn of 3600 sets the expiry to 3590 seconds from now, so a token
        /// is replaced shortly before the server would reject it.
        /// </summary>
        public void SetToken(TokenResponse tokenResponse, bool autoSave = true)
        {
            AccessToken = tokenResponse.AccessToken;

            // Work out expiry date when the access token will expire
            // Subtract 10 seconds for a bit of a leeway
            AccessTokenExpiry = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn).AddSeconds(-10);
        }

        public override void Close()
        {
            AccessToken = String.Empty;
            AccessTokenExpiry = DateTime.MinValue;
        }
    }
}
