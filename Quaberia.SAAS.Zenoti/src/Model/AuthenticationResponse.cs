/*
 * Carries the reply to a token request, deserialized with Json.NET. Only AccessToken, ExpiresIn,
 * HasZenotiCreds, RefreshToken and TokenType name their JSON keys; the rest bind by property name,
 * which Json.NET matches without regard to case by default.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Authentication Response
    /// </summary>
    public class AuthenticationResponse
    {
        /// <summary>
        /// ZenotiConnection.Open needs this to be non-empty before it counts the connection as
        /// open.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        public string AccountName { get; set; }

        public string AppId { get; set; }

        /// <summary>
        /// The nullable types let a missing key stay null instead of turning into false or zero.
        /// </summary>
        public bool? CanAccessSignalR { get; set; }

        public bool? CanRenewToken { get; set; }

        public string CenterId { get; set; }

        public string CenterName { get; set; }

        public int? CultureId { get; set; }

        public int? CurrencyId { get; set; }

        [JsonProperty("expires_in")]
        public int? ExpiresIn { get; set; }

        [JsonProperty("hasZenotiCreds")]
        public bool? HasZenotiCreds { get; set; }

        public string IdpUserDetails { get; set; }

        public bool? IsAuthenticated { get; set; }

        public string LoginUserType { get; set; }

        public string OrganizationId { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        public string RoleName { get; set; }

        public string SocialFaceBookUserId { get; set; }

        public string SocialGoogleUserId { get; set; }

        public int? TimeZoneId { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        public string TokenId { get; set; }

        public string UserId { get; set; }

        public string UserName { get; set; }

        public int? ZoneId { get; set; }
    }
}
