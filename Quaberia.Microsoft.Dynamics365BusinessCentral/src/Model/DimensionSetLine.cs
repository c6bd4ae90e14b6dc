using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Dimension set line of a document.
    /// </summary>
    public class DimensionSetLine : BaseDynamics365Object {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "valueCode")]
        public string ValueCode { get; set; }
    }
}
