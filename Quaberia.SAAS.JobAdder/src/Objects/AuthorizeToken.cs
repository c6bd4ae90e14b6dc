using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    /// <summary>
    /// The answer of the token endpoint, kept in the connection. ExpiresOn is worked out from
    /// ExpiresIn when the token is received.
    /// </summary>
    [Serializable]
    public class AuthorizeToken
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Seconds from when the token was issued.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        public DateTime ExpiresOn { get; set; }
    }
}
