using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Default dimension of a customer, vendor or item, found by its dimension code.
    /// </summary>
    public class DefaultDimension : BaseDynamics365Object {
        [JsonProperty(PropertyName = "dimensionId")]
        public string DimensionId { get; set; }
        [JsonProperty(PropertyName = "dimensionCode")]
        public string DimensionCode { get; set; }
        [JsonProperty(PropertyName = "dimensionValueCode")]
        public string DimensionValueCode { get; set; }
        [JsonProperty(PropertyName = "dimension")]
        public Dimension Dimension { get; set; }
        [JsonProperty(PropertyName = "dimensionValue")]
        public DimensionValue DimensionValue { get; set; }
    }
}
