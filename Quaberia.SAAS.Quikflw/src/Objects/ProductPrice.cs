/*
 * Holds one additional price for a product: the price list it belongs to, the price and a break
 * point.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.SAAS.Quikflw;

namespace Quaberia.SAAS.Quikflw.Objects
{
    [XmlRoot("Price")]
    public class ProductPrice : QuikflwRecord
    {
        /// <summary>
        /// Left out of the JSON, so it is only filled in on this side.
        /// </summary>
        [JsonIgnore]
        public string ProductCode { get; set; }

        [JsonProperty("price_list")]
        public QuikflwReference PriceList { get; set; }

        [JsonProperty("price")]
        public double? Price { get; set; }

        [JsonProperty("break_point")]
        public double? BreakPoint { get; set; }

    }
}
