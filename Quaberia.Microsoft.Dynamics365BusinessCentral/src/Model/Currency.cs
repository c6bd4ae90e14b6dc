using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Currency.
    /// </summary>
    public class Currency : BaseDynamics365Object {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
