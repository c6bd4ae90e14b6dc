/*
 * Serves as the Json.NET target for an OAuth token endpoint reply, with each JsonProperty mapping
 * a snake_case JSON field onto a PascalCase property. A successful reply fills the token fields,
 * while an error reply fills Error and ErrorDescription instead.
 */
using Newtonsoft.Json;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class OAuthTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("id_token")]
        public string IdToken { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        /// <summary>
        /// This is the token lifetime in seconds. It is nullable, so a reply without expires_in
        /// leaves null rather than 0.
        /// </summary>
        [JsonProperty("expires_in")]
        public int? ExpiresIn { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
