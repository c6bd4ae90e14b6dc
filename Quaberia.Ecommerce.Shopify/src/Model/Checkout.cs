/*
 * Models a checkout as exchanged with the Shopify API, with snake_case JSON keys and hyphenated
 * XML elements, and inherits the created and updated timestamps from BaseDateFilterableObject.
 * Addresses, the customer, line items, shipping lines, tax lines, discount codes and note
 * attributes are typed as their own model classes, so nested objects deserialize into those types
 * rather than raw JSON. Scalar fields are nullable and stored as received; no total here is
 * computed from the line items.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Remoting;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// XmlRoot names the root element checkout when a Checkout is serialized on its own; without it
    /// XmlSerializer would use the class name.
    /// </summary>
    [Serializable]
    [XmlRoot("checkout")]
    public class Checkout : BaseDateFilterableObject
    {
        [JsonProperty("abandoned_checkout_url")]
        [XmlElement("abandoned-checkout-url")]
        public string AbandonedCheckoutUrl { get; set; }

        /// <summary>
        /// Billing and shipping addresses share the CustomerAddress type and are null when the
        /// payload omits them.
        /// </summary>
        [JsonProperty("billing_address")]
        [XmlElement("billing-address")]
        public CustomerAddress BillingAddress { get; set; }

        [JsonProperty("buyer_accepts_marketing")]
        [XmlElement("buyer-accepts-marketing")]
        public bool? BuyerAcceptsMarketing { get; set; }

        [JsonProperty("buyer_accepts_sms_marketing")]
        [XmlElement("buyer-accepts-sms-marketing")]
        public bool? BuyerAcceptsSmsMarketing { get; set; }

        [JsonProperty("cart_token")]
        [XmlElement("cart-token")]
        public string CartToken { get; set; }

        [JsonProperty("closed_at")]
        [XmlElement("closed-at")]
        public DateTime? ClosedAt { get; set; }

        [JsonProperty("completed_at")]
        [XmlElement("completed-at")]
        public DateTime? CompletedAt { get; set; }

        [JsonProperty("currency")]
        [XmlElement("currency")]
        public string Currency { get; set; }

        [JsonProperty("customer")]
        [XmlElement("customer")]
        public Customer Customer { get; set; }

        [JsonProperty("customer_locale")]
        [XmlElement("customer-locale")]
        public string CustomerLocale { get; set; }

        [JsonProperty("device_id")]
        [XmlElement("device-id")]
        public long? DeviceId { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem writes a discount-codes element wrapping one discount-code
        /// element per entry; every array property below follows the same pattern.
        /// </summary>
        [JsonProperty("discount_codes")]
        [XmlArray("discount-codes")]
        [XmlArrayItem("discount-code")]
        public DiscountCode[] DiscountCodes { get; set; }

        [JsonProperty("email")]
        [XmlElement("email")]
        public string Email { get; set; }

        [JsonProperty("landing_site")]
        [XmlElement("landing-site")]
        public string LandingSite { get; set; }

        /// <summary>
        /// Line items use CheckoutLineItem, so they carry checkout-specific fields such as
        /// line_price and the presentment titles.
        /// </summary>
        [JsonProperty("line_items")]
        [XmlArray("line-items")]
        [XmlArrayItem("line-item")]
        public CheckoutLineItem[] LineItems { get; set; }

        [JsonProperty("location_id")]
        [XmlElement("location-id")]
        public long? LocationId { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("note")]
        [XmlElement("note")]
        public string Note { get; set; }

        /// <summary>
        /// Note attributes are kept as name and value pairs in NameValue, the same type that line
        /// item properties use.
        /// </summary>
        [JsonProperty("note_attributes")]
        [XmlArray("note-attributes")]
        [XmlArrayItem("note-attribute")]
        public NameValue[] NoteAttributes { get; set; }

        [JsonProperty("phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Currency and PresentmentCurrency are separate codes; the amounts below are stored as
        /// received, with no conversion between the two.
        /// </summary>
        [JsonProperty("presentment_currency")]
        [XmlElement("presentment-currency")]
        public string PresentmentCurrency { get; set; }

        [JsonProperty("referring_site")]
        [XmlElement("referring-site")]
        public string ReferringSite { get; set; }

        [JsonProperty("shipping_address")]
        [XmlElement("shipping-address")]
        public CustomerAddress ShippingAddress { get; set; }

        [JsonProperty("shipping_lines")]
        [XmlArray("shipping-lines")]
        [XmlArrayItem("shipping-line")]
        public CheckoutShippingLine[] ShippingLines { get; set; }

        [JsonProperty("sms_marketing_phone")]
        [XmlElement("sms-marketing-phone")]
        public string SmsMarketingPhone { get; set; }

        [JsonProperty("source")]
        [XmlElement("source")]
        public string Source { get; set; }

        [JsonProperty("source_identifier")]
        [XmlElement("source-identifier")]
        public string SourceIdentifier { get; set; }

        [JsonProperty("source_name")]
        [XmlElement("source-name")]
        public string SourceName { get; set; }

        [JsonProperty("source_url")]
        [XmlElement("source-url")]
        public string SourceUrl { get; set; }

        /// <summary>
        /// Money totals are decimal? so cents are kept exactly; they are stored independently, and
        /// none is recomputed from the others or from LineItems.
        /// </summary>
        [JsonProperty("subtotal_price")]
        [XmlElement("subtotal-price")]
        public decimal? SubtotalPrice { get; set; }

        [JsonProperty("tax_lines")]
        [XmlArray("tax-lines")]
        [XmlArrayItem("tax-line")]
        public TaxLine[] TaxLines { get; set; }

        /// <summary>
        /// TaxesIncluded is a flag only; no amount in the class changes with it.
        /// </summary>
        [JsonProperty("taxes_included")]
        [XmlElement("taxes-included")]
        public bool? TaxesIncluded { get; set; }

        [JsonProperty("token")]
        [XmlElement("token")]
        public string Token { get; set; }

        [JsonProperty("total_discounts")]
        [XmlElement("total-discounts")]
        public decimal? TotalDiscounts { get; set; }

        [JsonProperty("total_duties")]
        [XmlElement("total-duties")]
        public decimal? TotalDuties { get; set; }

        [JsonProperty("total_line_items_price")]
        [XmlElement("total-line-items-price")]
        public decimal? TotalLineItemsPrice { get; set; }

        [JsonProperty("total_price")]
        [XmlElement("total-price")]
        public decimal? TotalPrice { get; set; }

        [JsonProperty("total_tax")]
        [XmlElement("total-tax")]
        public decimal? TotalTax { get; set; }

        /// <summary>
        /// TotalWeight is decimal? like the price fields, so fractional weights survive a round
        /// trip.
        /// </summary>
        [JsonProperty("total_weight")]
        [XmlElement("total-weight")]
        public decimal? TotalWeight { get; set; }

        [JsonProperty("user_id")]
        [XmlElement("user-id")]
        public long? UserId { get; set; }
    }
}
