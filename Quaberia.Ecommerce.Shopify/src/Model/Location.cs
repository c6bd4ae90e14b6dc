/*
 * Models a Shopify store location with its address and localized names, plus the list envelope
 * that unwraps the "locations" array for BaseListResponse. JSON keys are snake_case, while XML
 * names use hyphens wherever the key has an underscore.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("location")]
    public class Location : BaseDateFilterableObject
    {
        [JsonProperty("active")]
        [XmlElement("active")]
        public bool? Active { get; set; }

        [JsonProperty("address1")]
        [XmlElement("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        [XmlElement("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        [XmlElement("city")]
        public string City { get; set; }

        [JsonProperty("country")]
        [XmlElement("country")]
        public string Country { get; set; }

        [JsonProperty("country_code")]
        [XmlElement("country-code")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Legacy is the one non-nullable value in this class, so a payload without "legacy" leaves
        /// it false instead of null, and XmlSerializer always writes a legacy element.
        /// </summary>
        [JsonProperty("legacy")]
        [XmlElement("legacy")]
        public bool Legacy { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("province")]
        [XmlElement("province")]
        public string Province { get; set; }

        [JsonProperty("province_code")]
        [XmlElement("province-code")]
        public string ProvinceCode { get; set; }

        [JsonProperty("zip")]
        [XmlElement("zip")]
        public string Zip { get; set; }

        /// <summary>
        /// The localized names sit beside Country and Province rather than replacing them, so one
        /// object gives both forms.
        /// </summary>
        [JsonProperty("localized_country_name")]
        [XmlElement("localized-country-name")]
        public string LocalizedCountryName { get; set; }

        [JsonProperty("localized_province_name")]
        [XmlElement("localized-province-name")]
        public string LocalizedProvinceName { get; set; }
    }

    /// <summary>
    /// Provides a class representation of list response for getting locations.
    /// </summary>
    public class LocationListResponse : BaseListResponse<Location>
    {
        /// <summary>
        /// Filled from the "locations" key; it stays null, and so does Values, when the response
        /// lacks that key.
        /// </summary>
        [JsonProperty("locations")]
        public List<Location> Locations { get; set; }

        /// <summary>
        /// Gets a IEnumerable value of Location.
        /// </summary>
        public override IEnumerable<Location> Values => Locations;
    }
}
