using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Xero.Objects
{
    /// <summary>
    /// The Xero organisation (tenant) a connection works on.
    /// </summary>
    [Serializable]
    public class Organisation
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A connection of the app to an organisation, as Xero lists them.
    /// </summary>
    public class Tenant
    {
        [JsonProperty("tenantId")]
        public string TenantId { get; set; }
    }

    /// <summary>
    /// The answer of Xero's token endpoint.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
