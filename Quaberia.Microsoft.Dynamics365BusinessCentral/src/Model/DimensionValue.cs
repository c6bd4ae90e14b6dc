using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Value of a dimension.
    /// </summary>
    public class DimensionValue : BaseDynamics365Object {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
