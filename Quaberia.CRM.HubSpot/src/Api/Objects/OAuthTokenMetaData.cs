/*
 * Maps the token-information JSON with its snake_case keys onto properties, and every number is
 * nullable, so a missing key leaves null rather than zero.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// See https://developers.hubspot.com/docs/methods/oauth2/get-access-token-information
    /// </summary>
    public class OAuthTokenMetaData
    {
        [JsonProperty("hub_id")]
        public int? HubId { get; set; }

        [JsonProperty("user_id")]
        public int? UserId { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("user")]
        public string User { get; set; }

        [JsonProperty("hub_domain")]
        public string HubDomain { get; set; }

        [JsonProperty("app_id")]
        public int? AppId { get; set; }

        /// <summary>
        /// Keeps the underscore of its JSON name and holds the raw "expires_in" number with no
        /// conversion to a time.
        /// </summary>
        [JsonProperty("expires_in")]
        public int? Expires_in { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
