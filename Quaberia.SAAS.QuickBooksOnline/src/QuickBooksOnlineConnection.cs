using Intuit.Ipp.OAuth2PlatformClient;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Intuit.Ipp.Security;
using Quaberia.SAAS.QuickBooksOnline.UI;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline
{
    /// <summary>
    /// Holds details about how to connection to a QuickBooks Online company.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("QuickBooks Online")]
    [ConnectionEditor(typeof(QuickBooksOnlineConnectionEditor))]
    [HelpLink("quickbooks-online/connection.html")]
    public class QuickBooksOnlineConnection : Connection, IExpiryNotificationConnection
    {
        #region Constructors

        /// <summary>
        /// Every token and expiry starts empty or at DateTime.MinValue, so a new connection fails
        /// IsValid and reports both tokens as expired until someone signs in.
        /// </summary>
        public QuickBooksOnlineConnection()
        {
            this.RealmId = string.Empty;
            this.Environment = EnvironmentEnum.Live;
            this.AccessToken = string.Empty;
            this.AccessTokenExpiresAt = DateTime.MinValue;
            this.RefreshToken = string.Empty;
            this.RefreshTokenExpiresAt = DateTime.MinValue;
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Holds the company ID (or realm ID) to export to / import from.
        /// </summary>
        public string RealmId { get; set; }

        /// <summary>
        /// Holds the QuickBooks Online environment to use.
        /// </summary>
        public EnvironmentEnum Environment { get; set; }

        /// <summary>
        /// Holds the access token.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Holds the access token expiry dates.
        /// </summary>
        public DateTime AccessTokenExpiresAt { get; set; }

        /// <summary>
        /// Holds the refresh token value.
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Holds the refresh token expiry date.
        /// </summary>
        public DateTime RefreshTokenExpiresAt { get; set; }

        #endregion

        #region Extended properties
        
        /// <summary>
        /// Holds a boolean indicating whether or not the access token has expired.
        /// </summary>
        public bool HasAccessTokenExpired
        {
            get
            {
                // This compares against local time, so the expiry values must also be set from
                // DateTime.Now and not from UTC. Mixing the two shifts the expiry by the machine's
                // offset.
                return this.AccessTokenExpiresAt < DateTime.Now;
            }
        }

        /// <summary>
        /// Holds a boolean indicating whether or not the refresh token has expired.
        /// </summary>
        public bool HasRefreshTokenExpired
        {
            get
            {
                // This uses local time for the same reason as the access token check. Once this is
                // true, RenewAccessTokenIfRequired throws instead of refreshing.
                return this.RefreshTokenExpiresAt < DateTime.Now;
            }
        }

        /// <summary>
        /// Holds expiry date.
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                // The notification expiry follows the refresh token, because an expired refresh
                // token is the point where the user has to sign in again.
                return this.RefreshTokenExpiresAt;
            }
            // The setter accepts and ignores any value, so the expiry can only change through
            // RefreshTokenExpiresAt.
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// How many days before expiry to send an email notification.
        /// </summary>
        public int ExpiryNotificationDays { get; set; }

        /// <summary>
        /// Where to send the expiry email.
        /// </summary>
        public string ExpiryNotificationAddresses { get; set; }

        #endregion

        #region Authentication

        /// <summary>
        /// Holds the OAuth2 client instance.
        /// </summary>
        private OAuth2Client _oAuth2Client;

        /// <summary>
        /// Creates a new OAuth2 client instance.
        /// </summary>
        private void CreateOAuthClient()
        {
            // Create the OAuth2 client
            _oAuth2Client = new OAuth2Client(
                (this.Environment == EnvironmentEnum.Live) ? "LIVE_CLIENT_ID" : "SANDBOX_CLIENT_ID",
                (this.Environment == EnvironmentEnum.Live) ? "LIVE_CLIENT_SECRET" : "SANDBOX_CLIENT_SECRET",
                "https://app.example/",
                (this.Environment == EnvironmentEnum.Live) ? "production" : "sandbox"
            );
        }

        /// <summary>
        /// Gets the URL to go to the OAuth authorization endpoint.
        /// </summary>
        /// <returns>Returns the URL to go to.</returns>
        public string GetAuthUrl()
        {
            // Call the create method (also called by GetContext, which always gets called on connection / task execution)
            this.CreateOAuthClient();

            // Return the results
            List<OidcScopes> scopes = new List<OidcScopes>();
            // Only the accounting scope is requested, so the tokens that come back cover data
            // calls and nothing else.
            scopes.Add(OidcScopes.Accounting);
            // This method must run before ExchangeCodeForToken, because that method uses the
            // _oAuth2Client field that is created here.
            return _oAuth2Client.GetAuthorizationURL(scopes);
        }

        /// <summary>
        /// Exchanges the authorization code on the redirect URL to get tokens.
        /// </summary>
        /// <param name="redirectUri">The URL QBO redirected to.</param>
        public void ExchangeCodeForToken(Uri redirectUri)
        {
            // Read the authorization code and realm ID from the redirect URL
            NameValueCollection query = HttpUtility.ParseQueryString(redirectUri.Query);
            // A missing code or realmId parameter gives null here. A null realm is stored as is,
            // and IsValid then rejects the connection.
            string authCode = query["code"];
            string realmId = query["realmId"];
            if (string.IsNullOrEmpty(authCode))
            {
                throw new ConnectionException(string.Format("Failed to sign in to QuickBooks: {0}", query["error"]), this);
            }
            // The time is captured before the token request, so any time spent on the network
            // makes the stored expiry slightly early rather than late.
            DateTime now = DateTime.Now;

            // Exchange the authorization code for tokens
            TokenResponse tokenResponse = _oAuth2Client.GetBearerTokenAsync(authCode).Result;
            if (tokenResponse.IsError)
            {
                throw new ConnectionException(string.Format("Failed to sign in to QuickBooks: {0}", tokenResponse.Error), this);
            }

            // Save the tokens
            this.RealmId = realmId;
            // Unlike RefreshTokens, this does not save the connection, so the caller has to
            // persist it.
            this.AccessToken = tokenResponse.AccessToken;
            // This keeps the full lifetime and does not take off the 10-second margin used in
            // RefreshTokens. For example, a lifetime of 3600 seconds gives now plus 3600 seconds.
            this.AccessTokenExpiresAt = now.AddSeconds(tokenResponse.AccessTokenExpiresIn);
            this.RefreshToken = tokenResponse.RefreshToken;
            this.RefreshTokenExpiresAt = now.AddSeconds(tokenResponse.RefreshTokenExpiresIn);
        }

        /// <summary>
        /// Holds a service context that can be used to execute a query against QuickBooks Online.
        /// </summary>
        /// <param name="connectionService">Optionally the connection service instance that may already have the connection open.</param>
        /// <returns>Returns a service context to use in queries.</returns>
        public ServiceContext Connect(IConnectionService connectionService)
        {
            // Call the create method (also called by GetContext, which always gets called on connection / task execution)
            this.CreateOAuthClient();

            // Check the basics
            ServiceContext result = null;
            // An empty token or realm is rejected before any network call is made, so there is no
            // attempt to refresh with an empty refresh token.
            if (!this.IsValid())
            {
                // Invalid
                throw new ConnectionException("The connection details are not valid. Please edit the connection and sign in to QuickBooks.", this);
            }
            else
            {
                // Renew the access token if required
                this.RenewAccessTokenIfRequired(connectionService);

                // Return the context
                result = this.GetContext();
            }
            // The client is rebuilt on every call, so a change to Environment takes effect on the
            // next Connect.
            return result;
        }

        /// <summary>
        /// Renews the access token if need be.
        /// </summary>
        /// <param name="connectionService">Optionally the connection service instance that may already have the connection open.</param>
        /// <returns>Returns the access token that can be used.</returns>
        public string RenewAccessTokenIfRequired(IConnectionService connectionService = null)
        {
            // Check if the access token has expired
            if (this.HasAccessTokenExpired)
            {
                // Check if the refresh token has also expired
                if (this.HasRefreshTokenExpired == true)
                {
                    // Once the refresh token has expired, renewing is impossible and the user has
                    // to sign in again interactively.
                    throw new ConnectionException("Your refresh token for QuickBooks has expired. Please edit the connection and log in to QuickBooks again.", this);
                }
                else
                {
                    // Renew the tokens
                    if (connectionService != null)
                    {
                        // Use the provided connection service instance
                        this.RefreshTokens(connectionService);
                    }
                    else
                    {
                        // Use a new connection service instance
                        using (ConnectionService connService = new ConnectionService())
                        {
                            // The temporary service is disposed as soon as the new tokens are
                            // saved.
                            this.RefreshTokens(connService);
                        }
                    }
                }
            }

            // Return access token
            return this.AccessToken;
        }

        /// <summary>
        /// Renews the access token and refresh token and saves.
        /// </summary>
        /// <param name="connectionService">The connection service instance.</param>
        private void RefreshTokens(IConnectionService connectionService)
        {
            // Any failure, including an AggregateException thrown by .Result, is rethrown as a
            // ConnectionException. When that happens, the stored tokens may already have been
            // partly overwritten.
            try
            {
                // Update the tokens
                DateTime now = DateTime.Now;
                // This blocks on .Result. It uses _oAuth2Client, so CreateOAuthClient must have
                // run before this.
                TokenResponse tokenResponse = _oAuth2Client.RefreshTokenAsync(this.RefreshToken).Result;
                if (tokenResponse.IsError)
                {
                    throw new InvalidOperationException(tokenResponse.Error);
                }
                // The server can rotate the refresh token, so both tokens are replaced together
                // and then saved. If the new refresh token were lost, the next renewal would fail.
                this.AccessToken = tokenResponse.AccessToken;
                // Deduct 10 seconds on expiry to allow for network activity/synchronisation difference/time taken to save new tokens
                this.AccessTokenExpiresAt = now.AddSeconds(tokenResponse.AccessTokenExpiresIn - 10);
                this.RefreshToken = tokenResponse.RefreshToken;
                // For example, if RefreshTokenExpiresIn is 8726400 seconds, the refresh token
                // expires 101 days from now.
                this.RefreshTokenExpiresAt = now.AddSeconds(tokenResponse.RefreshTokenExpiresIn);

                // Save the connection
                connectionService.SaveConnection(this);
            }
            catch (Exception ex)
            {
                // Rethrow as a connection exception
                throw new ConnectionException(string.Format("Failed to renew the access token: {0}", ex.Message), this);
            }
        }

        /// <summary>
        /// Holds a service context that can be used to execute a query against QuickBooks Online.
        /// </summary>
        /// <returns>Returns a service context to use in queries.</returns>
        private ServiceContext GetContext()
        {
            // Create the context
            ServiceContext result = new ServiceContext(this.RealmId, Intuit.Ipp.Core.IntuitServicesType.QBO, new RequestValidator(this));

            // Setup the URL based on the pre-defined environments (the the library only defaults to production)
            switch (this.Environment)
            {
                // Any other enum value leaves the library's default base URL in place.
                case EnvironmentEnum.Live:
                    result.IppConfiguration.BaseUrl.Qbo = "https://quickbooks.api.intuit.com/";
                    break;
                case EnvironmentEnum.Sandbox:
                    result.IppConfiguration.BaseUrl.Qbo = "https://sandbox-quickbooks.api.intuit.com/";
                    break;
            }

            // Return the context
            return result;
        }

        #endregion

        #region Data methods

        /// <summary>
        /// Checks if the connection has a company ID and access token set.
        /// </summary>
        /// <returns>Returns false if not.</returns>
        public bool IsValid()
        {
            // The expiry dates are not checked here. Expired tokens are handled by
            // RenewAccessTokenIfRequired.
            return !string.IsNullOrEmpty(this.AccessToken)
                && !string.IsNullOrEmpty(this.RefreshToken)
                && !string.IsNullOrEmpty(this.RealmId);
        }

        #endregion

        #region Connection test methods

        /// <summary>
        /// Attempts to connect to QuickBooks.
        /// </summary>
        /// <param name="message">Holds a message to show to the user.</param>
        /// <returns>Returns true if successful, false otherwise.</returns>
        public override bool TestConnection(out string message)
        {
            // Initialise for success
            bool retVal = false;
            // If the query returns no rows, the result stays false with the generic message.
            message = string.Empty;

            // Attempt to connect
            try
            {
                // This service is passed into Connect, so a token renewal during the test is saved
                // through it.
                using (ConnectionService connectionService = new ConnectionService())
                {
                    // Make the call / get back an object
                    DataService dataService = new DataService(this.Connect(connectionService));
                    // Only the first row is used to report the company name.
                    var companyInfo = dataService.FindAll(new Intuit.Ipp.Data.CompanyInfo(), 1, 500);
                    if (companyInfo.Count > 0)
                    {
                        // Success
                        message = string.Format("Successfully connected to the '{0}' company.", companyInfo[0].CompanyName);
                        // The result becomes true only when at least one company row comes back.
                        retVal = true;
                    }
                    else
                    {
                        // Failed
                        message = "An unexpected error occurred when connecting to QuickBooks.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failed
                message = string.Format("Failed to connect to QuickBooks: {0}", ex.Message);
            }
            // Exceptions never escape this method. Every failure becomes false along with a
            // message.
            return retVal;
        }

        #endregion
    }
}
