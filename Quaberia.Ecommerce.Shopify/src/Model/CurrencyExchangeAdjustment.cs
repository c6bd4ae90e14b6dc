using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// https://shopify.dev/docs/api/admin-rest/2024-04/resources/transaction#resource-object
    /// </summary>
    [Serializable]
    public class CurrencyExchangeAdjustment
    {
        /// <summary>
        /// A unique numeric identifier for the currency exchange adjustment.
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        /// <summary>
        /// The adjustment amount, in proportion to the amount that was charged.
        /// </summary>
        [JsonProperty("adjustment")]
        [XmlElement("adjustment")]
        public decimal? Adjustment { get; set; }

        /// <summary>
        /// The original amount, in the shop's currency used for the exchange.
        /// </summary>
        [JsonProperty("original_amount")]
        [XmlElement("original-amount")]
        public decimal? OriginalAmount { get; set; }

        /// <summary>
        /// The final amount, in the shop's currency that was used for the exchange.
        /// <para>The amount in the shop's currency used for the exchange.</para>
        /// </summary>
        [JsonProperty("final_amount")]
        [XmlElement("final-amount")]
        public decimal? FinalAmount { get; set; }

        /// <summary>
        /// The three-letter code (ISO 4217 format) for the shop's default currency at the time of the exchange.
        /// </summary>
        [JsonProperty("currency")]
        [XmlElement("currency")]
        public string Currency { get; set; }

    }
}
