/*
 * Stores the settings and OAuth tokens of one Business Central connection and keeps the access
 * token current. GetAccessToken compares the stored expiry with the clock; once it has passed, it
 * exchanges the refresh token through OAuthHelper, stores the new tokens through UpdateTokens and
 * saves the connection through ConnectionService. TestConnection checks for a refresh token, an
 * environment and a company in that order, then makes one small customer query through the API
 * client. TokenResponse receives the token endpoint's JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Helpers;
using Quaberia.Microsoft.Dynamics365BusinessCentral.UI;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
    [ConnectionEditor(typeof(Dynamics365BusinessCentralConnectionEditor))]
    [ConnectionTypeName("Dynamics 365 Business Central")]
    public class Dynamics365BusinessCentralConnection : Connection
    {
        public string AccessToken { get; set; }
        /// <summary>
        /// Kept in local time from DateTime.Now and compared against DateTime.Now; the default
        /// DateTime.MinValue counts as expired, so the first call on a fresh instance refreshes.
        /// </summary>
        public DateTime AccessTokenExpiry { get; set; }
        public string RefreshToken { get; set; }

        public string Environment { get; set; }
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        
        public bool HasRefreshToken => !string.IsNullOrEmpty(RefreshToken);

        public Dynamics365BusinessCentralConnection()
        {
        }

        public string GetAccessToken()
        {
            // Before expiry the cached token is returned as is, with no network call.
            if (DateTime.Now >= this.AccessTokenExpiry)
            {
                var tokenResponse = OAuthHelper.RefreshAccessToken(this.RefreshToken);
                
                // The response replaces both tokens, so the stored refresh token changes on every
                // refresh.
                UpdateTokens(tokenResponse);
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Debug("Successfully generated a new access token for Dynamics 365 Business Central");
                }
                
                // Saving right after the refresh keeps the new refresh token and expiry with the
                // stored connection, not just in this instance.
                using (var service = new ConnectionService())
                {
                    service.SaveConnection(this);
                }
            }
            
            return this.AccessToken;
        }

        internal void UpdateTokens(TokenResponse tokens)
        {
            AccessToken = tokens.AccessToken;
            RefreshToken = tokens.RefreshToken;
            // Thirty seconds are taken off so the token counts as expired early: with ExpiresIn
            // 3600 and a fetch at 10:00:00, the next refresh happens from 10:59:30 on.
            AccessTokenExpiry = DateTime.Now.AddSeconds(tokens.ExpiresIn - 30);
        }

        /// <summary>
        /// Builds a new list holding the single scope "user.read" on each call, so a caller
        /// changing it affects no other caller.
        /// </summary>
        internal List<string> GetScopes()
        {
            return new List<string>()
            {
                "user.read"
            };
        }

        /// <summary>
        /// Each missing setting returns false with its own message before any network call is
        /// tried.
        /// </summary>
        public override bool TestConnection(out string message)
        {
            if (!HasRefreshToken)
            {
                message = "You must generate a token by logging in to Dynamics 365 Business Central.";
                return false;
            }
            if (string.IsNullOrEmpty(Environment))
            {
                message = "You must select an environment.";
                return false;
            }
            if (string.IsNullOrEmpty(CompanyId))
            {
                message = "You must select a company.";
                return false;
            }

            try
            {
                var client = new Dynamics365BusinessCentralClient(this);
                // Top 1 and a select of id and number keep the probe to one small row; the result
                // is not inspected, so success means only that the call did not throw.
                var readCustomers = client.Customers.List(new ODataParameters() { Top = 1, Select = new List<string>() { "id", "number" } });
                message = "Successfully connected to " + CompanyName;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes the message with a false result instead of reaching the
                // caller.
                message = ex.Message;
                return false;
            }
        }
    }

    /// <summary>
    /// Property names follow the token endpoint's snake_case JSON fields; ExpiresIn, treated as
    /// seconds, is the only timing field UpdateTokens reads.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        
        [JsonProperty("expires_on")]
        public long ExpiresOn { get; set; }
        
        [JsonProperty("ext_expires_in")]
        public int ExtExpiresIn { get; set; }
        
        [JsonProperty("id_token")]
        public string IdToken { get; set; }
        
        [JsonProperty("not_before")]
        public long NotBefore { get; set; }
        
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        
        [JsonProperty("resource")]
        public string Resource { get; set; }
        
        [JsonProperty("scope")]
        public string Scope { get; set; }
        
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
