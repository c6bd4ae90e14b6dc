/*
 * Names one priced service within a shipment charge, with a nullable decimal price and a free-text
 * type code.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class ServiceBreakdown
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("price")]
        public decimal? Price { get; set; }
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
    }
}
