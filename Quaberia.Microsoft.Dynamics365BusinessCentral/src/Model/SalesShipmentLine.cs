using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// One line of a posted sales shipment.
    /// </summary>
    public class SalesShipmentLine : BaseDynamics365Object {
        [JsonProperty(PropertyName = "sequence")]
        public int? Sequence { get; set; }
        [JsonProperty(PropertyName = "lineObjectNumber")]
        public string LineObjectNumber { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public decimal? Quantity { get; set; }
    }
}
