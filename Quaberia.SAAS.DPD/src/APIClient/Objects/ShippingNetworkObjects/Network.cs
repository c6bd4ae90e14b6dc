/*
 * Describes a DPD network by code and description together with its countries; XmlArrayItem writes
 * each country as a Country element in XML.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class Network
    {
        [JsonProperty("networkCode")]
        public string Code { get; set; }
        [JsonProperty("networkDescription")]
        public string Description { get; set; }
        [JsonProperty("country")]
        [XmlArrayItem("Country")]
        public List<CountryInfo> Countries { get; set; } = new List<CountryInfo>();
    }
}
