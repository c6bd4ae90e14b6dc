/*
 * Describes one DPD country and is used by Country, Countries and Network; XmlType names its XML
 * element Country. The flags are nullable, so an absent value stays null rather than reading as
 * false.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    [XmlType("Country")]
    public class CountryInfo
    {
        [JsonProperty("countryCode")]
        public string Code { get; set; }
        [JsonProperty("countryName")]
        public string Name { get; set; }
        [JsonProperty("internalCode")]
        public string InternalCode { get; set; }
        [JsonProperty("isEUCountry")]
        public bool? EU { get; set; }
        [JsonProperty("isLiabilityAllowed")]
        public bool? LiabilityAllowed { get; set; }
        [JsonProperty("isoCode")]
        public string ISOCode { get; set; }
        [JsonProperty("isPostcodeRequired")]
        public bool? PostcodeRequired { get; set; }
        /// <summary>
        /// Not nullable, so a missing value reads as 0.
        /// </summary>
        [JsonProperty("liabilityMax")]
        public int LiabilityMax { get; set; }
    }
}
