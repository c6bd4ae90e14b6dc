/*
 * Models an inventory item with its cost, origin and customs codes, along with a per-country code
 * entry. A list wrapper reads the "inventory_items" key and exposes the items through Values.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class InventoryItem : BaseDateFilterableObject
    {
        /// <summary>
        /// Decimal keeps the cost exact. Null means the field was absent, as distinct from a cost
        /// of zero.
        /// </summary>
        [JsonProperty("cost")]
        [System.Xml.Serialization.XmlElement("cost")]
        public decimal? Cost { get; set; }

        [JsonProperty("country_code_of_origin")]
        [System.Xml.Serialization.XmlElement("country-code-of-origin")]
        public string CountryCodeOfOrigin { get; set; }

        /// <summary>
        /// Country-specific codes held alongside the single HarmonizedSystemCode. XML wraps them in
        /// one container element with one child per entry.
        /// </summary>
        [JsonProperty("country_harmonized_system_codes")]
        [System.Xml.Serialization.XmlArray("country-harmonized-system-codes")]
        [System.Xml.Serialization.XmlArrayItem("country-harmonized-system-code")]
        public List<CountryHarmonizedSystemCode> CountryHarmonizedSystemCodes { get; set; }

        [JsonProperty("harmonized_system_code")]
        [System.Xml.Serialization.XmlElement("harmonized-system-code")]
        public string HarmonizedSystemCode { get; set; }

        [JsonProperty("province_code_of_origin")]
        [System.Xml.Serialization.XmlElement("province-code-of-origin")]
        public string ProvinceCodeOfOrigin { get; set; }

        [JsonProperty("sku")]
        [System.Xml.Serialization.XmlElement("sku")]
        public string Sku { get; set; }

        [JsonProperty("tracked")]
        [System.Xml.Serialization.XmlElement("tracked")]
        public bool? Tracked { get; set; }

        [JsonProperty("requires_shipping")]
        [System.Xml.Serialization.XmlElement("requires-shipping")]
        public bool? RequiresShipping { get; set; }
  
    }

    /// <summary>
    /// Pairs a harmonized system code with the country code it applies to.
    /// </summary>
    [Serializable]
    public class CountryHarmonizedSystemCode
    {
        [JsonProperty("harmonized_system_code")]
        [System.Xml.Serialization.XmlElement("harmonized-system-code")]
        public string HarmonizedSystemCode { get; set; }

        [JsonProperty("country_code")]
        [System.Xml.Serialization.XmlElement("country-code")]
        public string CountryCode { get; set; }
    }

    public class InventoryItemListResponse : BaseListResponse<InventoryItem>
    {
        [JsonProperty("inventory_items")]
        public List<InventoryItem> InventoryItems { get; set; }

        /// <summary>
        /// Returns the deserialized list, or null when "inventory_items" was missing.
        /// </summary>
        public override IEnumerable<InventoryItem> Values
        {
            get { return InventoryItems; }
        }
    }
}
