using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Dimension.
    /// </summary>
    public class Dimension : BaseDynamics365Object {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
