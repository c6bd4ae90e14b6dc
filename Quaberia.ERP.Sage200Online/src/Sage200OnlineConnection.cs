/*
 * Holds the OAuth tokens and company selection for a Sage 200 Online connection and turns them
 * into an API client. Connect checks that a refresh token, site and company are present, renews
 * the access token if it has expired, and then builds the client from this object. Renewal goes
 * through UpdateToken, and the new tokens are saved through a ConnectionService unless the caller
 * opts out, as TestConnection does. Any renewal problem surfaces as a ConnectionException, which
 * the tasks turn into a NotAuthorised result.
 */
using System;
using Quaberia.Core.Connections;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using sage200objects = Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Objects = Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online
{
    [Serializable]
    [ConnectionTypeName("Sage 200 Online")]
    [ConnectionEditor(typeof(UI.Sage200OnlineConnectionEditor))]
    [HelpLink("sage-200-online/connection.html")]
    public class Sage200OnlineConnection : Connection, IExpiryNotificationConnection
    {
        public sage200objects.EditionEnum Edition { get; set; }

        public string AccessToken { get; set; }

        public DateTime AccessTokenExpiry { get; set; }

        public string RefreshToken { get; set; }

        public DateTime RefreshTokenExpiry { get; set; }

        public string SiteId { get; set; }

        public int? CompanyId { get; set; }

        public string CompanyName { get; set; }
        
        /// <summary>
        /// Only the Standard and Extra editions have an address; any other edition value throws
        /// NotImplementedException.
        /// </summary>
        public Uri BaseApiUrl
        {
            get
            {
                switch (Edition)
                {
                    case sage200objects.EditionEnum.Standard:
                        return new Uri("https://api.columbus.sage.com/uk/sage200/accounts/v1");
                    case sage200objects.EditionEnum.Extra:
                        return new Uri("https://api.columbus.sage.com/uk/sage200extra/accounts/v1");
                    default:
                        throw new NotImplementedException("The base API URL is not known for this edition");
                }
            }
        }

        /// <summary>
        /// Reports the refresh token's expiry for expiry notifications; the setter accepts a value
        /// and discards it.
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                return RefreshTokenExpiry;
            }
            set
            {
                // this is a read-only property
            }
        }

        public int ExpiryNotificationDays { get; set; }

        public string ExpiryNotificationAddresses { get; set; }

        public Sage200OnlineConnection()
        {
            AccessToken = string.Empty;
            // A new object counts as expired: until a sign-in calls UpdateToken with newSignIn
            // true, the MinValue refresh expiry makes renewal fail with the 'refresh token has
            // expired' error.
            AccessTokenExpiry = DateTime.MinValue;

            RefreshToken = string.Empty;
            RefreshTokenExpiry = DateTime.MinValue;

            SiteId = string.Empty;
            CompanyId = null;
            CompanyName = string.Empty;

            Edition = sage200objects.EditionEnum.Standard;
        }
        
        /// <summary>
        /// Renews the token before creating the client; an invalid connection throws
        /// ConnectionException so the task reports it as not authorised.
        /// </summary>
        public Sage200OnlineApiClient Connect()
        {
            // Only the refresh token, site and company are checked here; an expired access token
            // is handled by the renewal below.
            if(IsValid())
            {
                // renew the access token
                RenewAccessTokenIfExpired();

                // return the new API client
                return new Sage200OnlineApiClient(this);
            }
            else
            {
                throw new ConnectionException("The connection details are not valid. " +
                    "Please edit the connection, sign in to Sage and select a company.", this);
            }
        }

        public void RenewAccessTokenIfExpired(bool saveNewToken = true)
        {
            // Nothing happens while the access token is still valid. Once it has expired, renewal
            // needs an unexpired refresh token; otherwise the user has to sign in again.
            if(DateTime.UtcNow > AccessTokenExpiry)
            {
                if(DateTime.UtcNow < RefreshTokenExpiry)
                {
                    try
                    {
                        Helpers.OAuthHelper oAuthHelper = new Helpers.OAuthHelper();

                        // newSignIn is false, so the 90-day refresh expiry stays counted from the
                        // original sign-in even though a new refresh token is stored.
                        UpdateToken(oAuthHelper.RenewAccessToken(RefreshToken), false);

                        if(saveNewToken)
                        {
                            using(ConnectionService connectionService = new ConnectionService())
                            {
                                // Persists the renewed tokens so they outlive this run.
                                connectionService.SaveConnection(this);
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        // Any failure here, including the save, is rethrown as a
                        // ConnectionException with the original message appended.
                        throw new ConnectionException("Failed to renew the access token for Sage 200 Online: " + e.Message, this);
                    }
                }
                else
                {
                    throw new ConnectionException("Your refresh token has expired, please generate a new one by editing the connection and logging into Sage again", this);
                }
            }
        }

        public void UpdateToken(sage200objects.OAuthTokenResponse token, bool newSignIn)
        {
            // All three checks run before any field changes, so an incomplete response leaves the
            // stored tokens as they were.
            if(string.IsNullOrEmpty(token.AccessToken))
            {
                throw new Exception("Sage has not provided an access token");
            }

            if(string.IsNullOrEmpty(token.RefreshToken))
            {
                throw new Exception("Sage has not provided a refresh token");
            }

            if(!token.ExpiresIn.HasValue)
            {
                throw new Exception("Sage has not provided an expiry date for the access token");
            }

            // update the values from the token
            AccessToken = token.AccessToken;

            // remove an additional 10 seconds to make the code safe across greenwich mean time changes
            AccessTokenExpiry = DateTime.UtcNow.AddSeconds(token.ExpiresIn.Value - 10);

            RefreshToken = token.RefreshToken;

            if(newSignIn)
            {
                //Reset the refresh token expiry as this should be the first time we have an access token
                //The expiry date from Sage needs to adjusted for late morning clock overs in daylight savings
                RefreshTokenExpiry = DateTime.UtcNow.AddDays(90).AddSeconds(-10);
            }
        }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(RefreshToken)
                && !string.IsNullOrEmpty(SiteId)
                && CompanyId.HasValue;
        }

        public override bool TestConnection(out string message)
        {
            bool connected = false;
            
            if(IsValid())
            {
                try
                {
                    // Passes false so a test renews in memory without saving; a renewal failure
                    // returns its message directly.
                    RenewAccessTokenIfExpired(false);
                }
                catch (Exception e)
                {
                    message = e.Message;
                    return false;
                }

                try
                {
                    Sage200OnlineApiClient client = new Sage200OnlineApiClient(this);

                    // Success means the company_details call returned at least one entry, and that
                    // entry's name goes into the message.
                    var list = client.Get<sage200objects.Company>("company_details");

                    if(list.Count > 0)
                    {
                        message = $"Successfully connected to the '{list[0].name}' company.";
                        
                        connected = true;
                    }
                    else
                    {
                        message = "An unexpected error occurred when trying to retrieve the company details from Sage.";
                    }
                }
                catch (Exception e)
                {
                    message = "Failed to retrieve the company details due to the following error: " + e.Message;
                }
            }
            else
            {
                message = "The connection details are not valid. Please edit the connection, sign in to Sage and select a company.";
            }

            return connected;
        }
        
        public override bool Equals(object obj)
        {
            var x = obj as Sage200OnlineConnection;
            
            if (x == null)
            {
                return false;
            }

            // Only the access token, site and company are compared; copies that differ in refresh
            // token or edition still compare equal.
            return x.AccessToken == AccessToken
                && x.SiteId == SiteId
                && x.CompanyId == CompanyId;
        }

        public override int GetHashCode()
        {
            // Hashes CompanyId alone, which equal objects always share; a connection without a
            // company hashes to 0.
            if(!CompanyId.HasValue)
            {
                return 0;
            }
            else
            {
                return CompanyId.GetHashCode();
            }
        }
    }
}
