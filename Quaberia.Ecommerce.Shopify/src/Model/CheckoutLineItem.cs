/*
 * Models one line of a checkout, mapping each property to a snake_case JSON key and a hyphenated
 * XML element. Unlike most models here it has no base class, so it carries no inherited fields.
 * Checkout holds these in its line-items array.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class CheckoutLineItem
    {
        [JsonProperty("destination_location_id")]
        [XmlElement("destination-location-id")]
        public long? DestinationLocationId { get; set; }

        [JsonProperty("fulfillment_service")]
        [XmlElement("fulfillment-service")]
        public string FulfillmentService { get; set; }

        [JsonProperty("fulfillment_status")]
        [XmlElement("fulfillment-status")]
        public string FulfillmentStatus { get; set; }

        [JsonProperty("gift_card")]
        [XmlElement("gift-card")]
        public bool? GiftCard { get; set; }

        /// <summary>
        /// Grams is decimal? rather than an integer, so a fractional weight from the payload is
        /// kept.
        /// </summary>
        [JsonProperty("grams")]
        [XmlElement("grams")]
        public decimal? Grams { get; set; }

        /// <summary>
        /// LinePrice, Price and VariantPrice are stored independently; LinePrice is not derived
        /// from Price times Quantity here.
        /// </summary>
        [JsonProperty("line_price")]
        [XmlElement("line-price")]
        public decimal? LinePrice { get; set; }

        [JsonProperty("origin_location_id")]
        [XmlElement("origin-location-id")]
        public long? OriginLocationId { get; set; }

        [JsonProperty("presentment_title")]
        [XmlElement("presentment-title")]
        public string PresentmentTitle { get; set; }

        [JsonProperty("presentment_variant_title")]
        [XmlElement("presentment-variant-title")]
        public string PresentmentVariantTitle { get; set; }

        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        /// <summary>
        /// Properties serializes to XML as a properties element wrapping one property element per
        /// NameValue pair.
        /// </summary>
        [JsonProperty("properties")]
        [XmlArray("properties")]
        [XmlArrayItem("property")]
        public NameValue[] Properties { get; set; }

        [JsonProperty("price")]
        [XmlElement("price")]
        public decimal? Price { get; set; }

        /// <summary>
        /// Quantity is int? and stays null when the key is absent, so null is distinct from a
        /// quantity of 0.
        /// </summary>
        [JsonProperty("quantity")]
        [XmlElement("quantity")]
        public int? Quantity { get; set; }

        [JsonProperty("requires_shipping")]
        [XmlElement("requires-shipping")]
        public bool? RequiresShipping { get; set; }

        [JsonProperty("sku")]
        [XmlElement("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// Tax lines repeat the Checkout pattern: a tax-lines element wrapping tax-line items.
        /// </summary>
        [JsonProperty("tax_lines")]
        [XmlArray("tax-lines")]
        [XmlArrayItem("tax-line")]
        public TaxLine[] TaxLines { get; set; }

        [JsonProperty("taxable")]
        [XmlElement("taxable")]
        public bool? Taxable { get; set; }

        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// UnitPriceMeasurement nests as a single object and is null when the payload omits it.
        /// </summary>
        [JsonProperty("unit_price_measurement")]
        [XmlElement("unit-price-measurement")]
        public UnitPriceMeasurement UnitPriceMeasurement { get; set; }

        [JsonProperty("variant_id")]
        [XmlElement("variant-id")]
        public long? VariantId { get; set; }

        [JsonProperty("variant_price")]
        [XmlElement("variant-price")]
        public decimal? VariantPrice { get; set; }

        [JsonProperty("variant_title")]
        [XmlElement("variant-title")]
        public string VariantTitle { get; set; }

        [JsonProperty("vendor")]
        [XmlElement("vendor")]
        public string Vendor { get; set; }
    }
}
