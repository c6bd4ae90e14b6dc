/*
 * Tax line model mapped to snake_case JSON and hyphenated XML names under a tax-line XML type.
 * Amounts and the rate are nullable decimals, so missing values read as null instead of zero, and
 * PriceSet holds the nested price set object.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("tax-line")]
    public class TaxLine
    {
        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        [JsonProperty("price")]
        [XmlElement("price")]
        public decimal? Price { get; set; }

        [JsonProperty("price_set")]
        [XmlElement("price-set")]
        public PriceSet PriceSet { get; set; }

        [JsonProperty("rate")]
        [XmlElement("rate")]
        public decimal? Rate { get; set; }

        [JsonProperty("channel_liable")]
        [XmlElement("channel-liable")]
        public bool? ChannelLiable { get; set; }
    }
}
