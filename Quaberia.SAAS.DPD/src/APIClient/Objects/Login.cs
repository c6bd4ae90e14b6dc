/*
 * Holds the session token that DPDConnection.Open stores after login.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class Login
    {
        [JsonProperty("geoSession")]
        public string Session { get; set; }
    }
}
