using System;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.UI;
using Xero.Api.Core;

namespace Quaberia.SAAS.Xero.Objects
{
    /// <summary>
    /// A connection through the user's own Xero app (OAuth 2.0): the refresh token got at sign-in
    /// gives the access tokens, and Xero hands out a new refresh token with each.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("Xero")]
    [ConnectionEditor(typeof(PrivateOAuth2ConnectionEditor))]
    public class PrivateOAuth2Connection : BaseXeroConnection, IExpiryNotificationConnection
    {
        /// <summary>The address of Xero's accounting API.</summary>
        public const string ApiUrl = "https://api.xero.com/api.xro/2.0/";

        /// <summary>How long Xero keeps a refresh token that is not used.</summary>
        private const int RefreshTokenDays = 60;

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string RefreshToken { get; set; }

        public DateTime RefreshTokenExpiry { get; set; }

        public Organisation Organisation { get; set; }

        [XmlIgnore]
        public string AccessToken { get; set; }

        [XmlIgnore]
        public DateTime AccessTokenExpiry { get; set; }

        [XmlIgnore]
        public DateTime ExpiryDate
        {
            get { return RefreshTokenExpiry; }
            set { RefreshTokenExpiry = value; }
        }

        public int ExpiryNotificationDays { get; set; }

        public string ExpiryNotificationAddresses { get; set; }

        public override string Details => Organisation?.Name ?? string.Empty;

        public override bool IsValid()
        {
            return !string.IsNullOrEmpty(ClientId) && !string.IsNullOrEmpty(RefreshToken) && RefreshTokenExpiry > DateTime.Now && Organisation != null;
        }

        /// <summary>
        /// The API of the connection's organisation; each call takes the current access token,
        /// renewed (and the connection saved with the new refresh token) once it has expired.
        /// </summary>
        public override XeroCoreApi Connect()
        {
            return new XeroCoreApi(ApiUrl, () => GetAccessToken(true), Organisation.Id);
        }

        /// <summary>
        /// The access token, renewed first when there is none or it has expired. With save, a
        /// renewal also saves the connection, which then holds the only refresh token Xero still
        /// takes.
        /// </summary>
        public string GetAccessToken(bool save)
        {
            if (string.IsNullOrEmpty(AccessToken) || DateTime.UtcNow >= AccessTokenExpiry)
            {
                UpdateTokens(OAuth2Helper.RefreshAccessToken(ClientId, ClientSecret, RefreshToken));
                if (save)
                {
                    using (var connectionService = new ConnectionService())
                    {
                        connectionService.SaveConnection(this);
                    }
                }
            }
            return AccessToken;
        }

        public void UpdateTokens(TokenResponse response)
        {
            AccessToken = response.AccessToken;
            // A minute early, so a token is not sent that lapses on the way.
            AccessTokenExpiry = DateTime.UtcNow.AddSeconds(response.ExpiresIn - 60);
            RefreshToken = response.RefreshToken;
            RefreshTokenExpiry = DateTime.Now.AddDays(RefreshTokenDays);
        }

        public override bool TestConnection(out string errorMsg)
        {
            try
            {
                errorMsg = string.Empty;
                return Connect().Organisation != null;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
