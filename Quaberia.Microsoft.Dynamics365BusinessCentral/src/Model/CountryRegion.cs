using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Country or region.
    /// </summary>
    public class CountryRegion : BaseDynamics365Object {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
