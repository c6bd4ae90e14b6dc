/*
 * Describes an inventory source with its contact, location and carrier settings, plus carrier
 * links that each pair a code with a position; both types carry JsonRoot names and neither derives
 * from the shared Magento base type.
 */
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using RestSharp;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [JsonRoot("source")]
    public class Source
    {
        public string source_code { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string contact_name { get; set; }
        public bool? enabled { get; set; }
        public string description { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public string country_id { get; set; }
        public int? region_id { get; set; }
        public string region { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string postcode { get; set; }
        public string phone { get; set; }
        public string fax { get; set; }
        public bool? use_default_carrier_config { get; set; }

        /// <summary>
        /// Each link is written as a carrier_link element, and a null array still yields a
        /// nil-marked element.
        /// </summary>
        [XmlArrayItem("carrier_link")]
        [XmlArray(IsNullable = true)]
        public CarrierLinks[] carrier_links { get; set; }
    }

    [JsonRoot("carrier_link")]
    public class CarrierLinks
    {
        public string carrier_code { get; set; }
        /// <summary>
        /// Not nullable, so an unset position reads as 0.
        /// </summary>
        public int position { get; set; }
    }
}
