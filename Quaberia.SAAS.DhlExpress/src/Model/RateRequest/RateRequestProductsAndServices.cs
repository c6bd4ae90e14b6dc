/*
 * Pairs a product code and local product code with the value-added services requested for that
 * product, so a rate request can list several products at once.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.RateRequest
{
    public class RateRequestProductsAndServices
    {
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        [JsonProperty("valueAddedServices")]
        [XmlArrayItem("ValueAddedService")]
        public List<ValueAddedServicesRates> ValueAddedServices { get; set; }
    }
}
