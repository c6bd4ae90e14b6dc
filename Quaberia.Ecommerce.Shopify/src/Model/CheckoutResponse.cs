/*
 * Defines the shipping-line and delivery-option-group shapes nested in checkout data, plus the
 * wrappers that JSON responses are deserialized into. Each wrapper reads its payload under one
 * root key ("checkout" or "checkouts") and exposes it through the base class's Value or Values
 * override, so generic callers need not know the key name. CountResponse holds a bare count field.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// JSON names use snake_case and XML names use kebab-case. Nullable numeric properties let an
    /// absent field stay null rather than reading as zero.
    /// </summary>
    [Serializable]
    public class CheckoutShippingLine
    {
        [JsonProperty("api_client_id")]
        [System.Xml.Serialization.XmlElement("api-client-id")]
        public long? ApiClientId { get; set; }

        [JsonProperty("carrier_identifier")]
        [System.Xml.Serialization.XmlElement("carrier-identifier")]
        public string CarrierIdentifier { get; set; }

        [JsonProperty("carrier_service_id")]
        [System.Xml.Serialization.XmlElement("carrier-service-id")]
        public long? CarrierServiceId { get; set; }

        [JsonProperty("code")]
        [System.Xml.Serialization.XmlElement("code")]
        public string Code { get; set; }

        [JsonProperty("delivery_option_group")]
        [System.Xml.Serialization.XmlElement("delivery-option-group")]
        public DeliveryOptionGroup DeliveryOptionGroup { get; set; }

        [JsonProperty("markup")]
        [System.Xml.Serialization.XmlElement("markup")]
        public decimal? Markup { get; set; }

        [JsonProperty("phone")]
        [System.Xml.Serialization.XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("presentment_title")]
        [System.Xml.Serialization.XmlElement("presentment-title")]
        public string PresentmentTitle { get; set; }

        [JsonProperty("price")]
        [System.Xml.Serialization.XmlElement("price")]
        public decimal? Price { get; set; }

        [JsonProperty("source")]
        [System.Xml.Serialization.XmlElement("source")]
        public string Source { get; set; }

        /// <summary>
        /// In XML this is a tax-lines element that wraps one tax-line element per entry.
        /// </summary>
        [JsonProperty("tax_lines")]
        [System.Xml.Serialization.XmlArray("tax-lines")]
        [System.Xml.Serialization.XmlArrayItem("tax-line")]
        public TaxLine[] TaxLines { get; set; }

        [JsonProperty("title")]
        [System.Xml.Serialization.XmlElement("title")]
        public string Title { get; set; }
    }

    [Serializable]
    public class DeliveryOptionGroup
    {
        [JsonProperty("token")]
        [System.Xml.Serialization.XmlElement("token")]
        public string Token { get; set; }

        [JsonProperty("type")]
        [System.Xml.Serialization.XmlElement("type")]
        public string Type { get; set; }
    }

    public class CheckoutResponse : BaseObjectResponse<Checkout>
    {
        [JsonProperty("checkout")]
        public Checkout Checkout { get; set; }

        /// <summary>
        /// Returns the deserialized checkout, or null when the response had no "checkout" key.
        /// </summary>
        public override Checkout Value
        {
            get { return Checkout; }
        }
    }

    public class CheckoutListResponse : BaseListResponse<Checkout>
    {
        [JsonProperty("checkouts")]
        public List<Checkout> Checkouts { get; set; }

        /// <summary>
        /// Returns the list unchanged, so it is null when the "checkouts" key was missing.
        /// </summary>
        public override IEnumerable<Checkout> Values
        {
            get { return Checkouts; }
        }
    }

	/// <summary>
	/// Count is nullable, so a response without a count field reads as null rather than 0.
	/// </summary>
	public class CountResponse
	{
		[JsonProperty("count")]
		public int? Count { get; set; }
	}
}
