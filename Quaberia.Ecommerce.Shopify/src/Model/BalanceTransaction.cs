/*
 * Holds one balance transaction as exchanged with the Shopify API, mapping each property to a
 * snake_case JSON key and a hyphenated XML element. Every value-type property is nullable, so a
 * key missing from the payload leaves null rather than zero or false.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class BalanceTransaction : BaseShopifyObject
    {
        [JsonProperty("type")]
        [XmlElement("type")]
        public string Type { get; set; }

        [JsonProperty("test")]
        [XmlElement("test")]
        public bool? Test { get; set; }

        /// <summary>
        /// PayoutId is null when the payload omits payout_id or sends null for it; it is never
        /// defaulted to zero.
        /// </summary>
        [JsonProperty("payout_id")]
        [XmlElement("payout-id")]
        public long? PayoutId { get; set; }

        [JsonProperty("payout_status")]
        [XmlElement("payout-status")]
        public string PayoutStatus { get; set; }

        [JsonProperty("currency")]
        [XmlElement("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Amount, Fee and Net use decimal? so money keeps exact decimal digits; each is stored as
        /// received and none is derived from the others.
        /// </summary>
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public decimal? Amount { get; set; }

        [JsonProperty("fee")]
        [XmlElement("fee")]
        public decimal? Fee { get; set; }

        [JsonProperty("net")]
        [XmlElement("net")]
        public decimal? Net { get; set; }

        [JsonProperty("source_id")]
        [XmlElement("source-id")]
        public long? SourceId { get; set; }

        [JsonProperty("source_type")]
        [XmlElement("source-type")]
        public string SourceType { get; set; }

        [JsonProperty("source_order_transaction_id")]
        [XmlElement("source-order-transaction-id")]
        public long? SourceOrderTransactionId { get; set; }

        [JsonProperty("source_order_id")]
        [XmlElement("source-order-id")]
        public long? SourceOrderId { get; set; }

        [JsonProperty("processed_at")]
        [XmlElement("processed-at")]
        public DateTime? ProcessedAt { get; set; }
    }
}
