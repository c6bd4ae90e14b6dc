/*
 * Models a Shopify fulfillment and its nested parts for two wire formats: Newtonsoft.Json reads
 * and writes the snake_case keys, while XmlSerializer uses hyphenated element names. Fulfillment
 * owns an array of FulfillmentLineItem plus one OriginAddress and one Receipt. The two response
 * classes unwrap the API envelopes, "fulfillments" for a list and "fulfillment" for a single
 * record, and hand the payload to their base classes through Values and Value. Every value-type
 * field is nullable, so a key missing from the payload stays null instead of becoming 0 or false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("fulfillment")]
    public class Fulfillment : BaseDateFilterableObject
    {
        /// <summary>
        /// XmlArray with XmlArrayItem wraps the items, so the XML has one line-items element with
        /// one line-item child per entry; a null array writes no element at all.
        /// </summary>
        [JsonProperty("line_items")]
        [XmlArray("line-items")]
        [XmlArrayItem("line-item")]
        public FulfillmentLineItem[] LineItems { get; set; }

        [JsonProperty("location_id")]
        [XmlElement("location-id")]
        public long? LocationId { get; set; }

        /// <summary>
        /// JsonIgnore keeps this value out of the JSON payload in both directions, so it only
        /// appears in XML and stays null unless other code sets it before XML serialization.
        /// </summary>
        [JsonIgnore]
        [XmlElement("location-name")]
        public string LocationName { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("notify_customer")]
        [XmlElement("notify-customer")]
        public bool? NotifyCustomer { get; set; }

        [JsonProperty("order_id")]
        [XmlElement("order-id")]
        public long? OrderId { get; set; }

        /// <summary>
        /// Like LocationName, this is skipped by JSON and exists only in XML, so it is filled only
        /// by code outside this class.
        /// </summary>
        [JsonIgnore]
        [XmlElement("order-name")]
        public string OrderName { get; set; }

        [JsonProperty("origin_address")]
        [XmlElement("origin-address")]
        public OriginAddress OriginAddress { get; set; }

        [JsonProperty("receipt")]
        [XmlElement("receipt")]
        public Receipt Receipt { get; set; }

        [JsonProperty("service")]
        [XmlElement("service")]
        public string Service { get; set; }

        [JsonProperty("shipment_status")]
        [XmlElement("shipment-status")]
        public string ShipmentStatus { get; set; }

        [JsonProperty("status")]
        [XmlElement("status")]
        public string Status { get; set; }

        [JsonProperty("tracking_company")]
        [XmlElement("tracking-company")]
        public string TrackingCompany { get; set; }

        /// <summary>
        /// Each number is written as its own tracking-number element inside tracking-numbers;
        /// TrackingUrls below uses the same wrapped layout.
        /// </summary>
        [JsonProperty("tracking_numbers")]
        [XmlArray("tracking-numbers")]
        [XmlArrayItem("tracking-number")]
        public string[] TrackingNumbers { get; set; }

        [JsonProperty("tracking_urls")]
        [XmlArray("tracking-urls")]
        [XmlArrayItem("tracking-url")]
        public string[] TrackingUrls { get; set; }

        [JsonProperty("variant_inventory_management")]
        [XmlElement("variant-inventory-management")]
        public string VariantInventoryManagement { get; set; }
    }

    [Serializable]
    public class FulfillmentLineItem
    {

        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("variant_id")]
        [XmlElement("variant-id")]
        public long? VariantId { get; set; }

        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        [JsonProperty("quantity")]
        [XmlElement("quantity")]
        public int? Quantity { get; set; }

        /// <summary>
        /// The lowercase names here and on grams do not change the wire format, because
        /// JsonProperty and XmlElement fix the names to "price" and "grams".
        /// </summary>
        [JsonProperty("price")]
        [XmlElement("price")]
        public decimal? price { get; set; }

        [JsonProperty("grams")]
        [XmlElement("grams")]
        public int? grams { get; set; }

        [JsonProperty("sku")]
        [XmlElement("sku")]
        public string Sku { get; set; }

        [JsonProperty("variant_title")]
        [XmlElement("variant-title")]
        public string VariantTitle { get; set; }

        [JsonProperty("vendor")]
        [XmlElement("vendor")]
        public string Vendor { get; set; }

        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        [JsonProperty("requires_shipping")]
        [XmlElement("requires-shipping")]
        public bool? RequiresShipping { get; set; }

        [JsonProperty("taxable")]
        [XmlElement("taxable")]
        public bool? Taxable { get; set; }

        [JsonProperty("gift_card")]
        [XmlElement("gift-card")]
        public bool? GiftCard { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("variant_inventory_management")]
        [XmlElement("variant-inventory-management")]
        public string VariantInventoryManagement { get; set; }

        [JsonProperty("product_exists")]
        [XmlElement("product-exists")]
        public bool? ProductExists { get; set; }

        [JsonProperty("fulfillable_quantity")]
        [XmlElement("fulfillable-quantity")]
        public int? FulfillableQuantity { get; set; }

        [JsonProperty("total_discount")]
        [XmlElement("total-discount")]
        public decimal? TotalDiscount { get; set; }

        [JsonProperty("fulfillment_status")]
        [XmlElement("fulfillment-status")]
        public string FulfillmentStatus { get; set; }

        [JsonProperty("fulfillment_line_item_id")]
        [XmlElement("fulfillment-line-item-id")]
        public long? FulfillmentLineItemId { get; set; }

        /// <summary>
        /// Unlike LineItems, this array is tagged XmlElement, so XmlSerializer writes each TaxLine
        /// as a repeated tax-lines element directly under the line item, with no wrapping element.
        /// </summary>
        [JsonProperty("tax_lines")]
        [XmlElement("tax-lines")]
        public TaxLine[] TaxLines { get; set; }
    }

    [Serializable]
    public class OriginAddress
    {
        [JsonProperty("address1")]
        [XmlElement("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        [XmlElement("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        [XmlElement("city")]
        public string City { get; set; }

        [JsonProperty("country_code")]
        [XmlElement("country-code")]
        public string CountryCode { get; set; }

        [JsonProperty("province_code")]
        [XmlElement("province-code")]
        public string ProvinceCode { get; set; }

        [JsonProperty("zip")]
        [XmlElement("zip")]
        public string Zip { get; set; }
    }

    [Serializable]
    public class Receipt
    {
        [JsonProperty("testcase")]
        [XmlElement("testcase")]
        public string Testcase { get; set; }

        [JsonProperty("authorization")]
        [XmlElement("authorization")]
        public string Authorization { get; set; }
    }

    /// <summary>
    /// Values returns the same list instance Newtonsoft filled from the "fulfillments" key; if that
    /// key is absent, the property and Values are null rather than empty.
    /// </summary>
    [Serializable]
    public class FulfillmentListResponse : BaseListResponse<Fulfillment>
    {
        [JsonProperty("fulfillments")]
        public List<Fulfillment> Fulfillments { get; set; }

        public override IEnumerable<Fulfillment> Values => Fulfillments;
    }

    /// <summary>
    /// Value hands back the object read from the "fulfillment" key, or null when the response lacks
    /// that key.
    /// </summary>
    [Serializable]
    public class FulfillmentResponse : BaseObjectResponse<Fulfillment>
    {
        [JsonProperty("fulfillment")]
        public Fulfillment Fulfillment { get; set; }

        public override Fulfillment Value => Fulfillment;
    }
}
