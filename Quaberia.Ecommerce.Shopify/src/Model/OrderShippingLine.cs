using System;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// A shipping line on an order. The nullable prices keep "not sent" apart from zero. Price is
	/// the amount before discounts and DiscountedPrice the amount after, and the two PriceSet
	/// members hold the same amounts in shop and presentment currency. Title is only filled when
	/// Source is, so readers that need a name should fall back to Code. The XML element names here
	/// must match every other reader and writer of this format.
	/// </summary>
	[Serializable()]
	public class OrderShippingLine : BaseShopifyObject
	{
		/// <summary>
		/// (GraphQL API 2024-04+) Third-party unique identifier for the carrier service associated with the order shipping line. Carrier identifiers must be obtained from testing with the carrier prior to setting this field. If not provided, the shipping line will not contain a carrier service.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("carrier_identifier")]
		[XmlElement("carrier-identifier")]
		public string CarrierIdentifier { get; set; }


		/// <summary>
		/// Reference to the shipping method.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("code")]
		[XmlElement("code")]
		public string Code { get; set; }


		/// <summary>
		/// Each discount allocation resource represents an allocation det
		/// </summary>
		[Newtonsoft.Json.JsonProperty("discount_allocations")]
		[XmlArray("discount-allocations")]
		[XmlArrayItem("discount-allocation")]
		public DiscountAllocation[] DiscountAllocations { get; set; }


		/// <summary>
		/// The discounted price of the shipping method on the order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("discounted_price")]
		[XmlElement("discounted-price")]
		public decimal? DiscountedPrice { get; set; }


		/// <summary>
		/// To specify the currency of the discounted_price field, of the shipping method on the order in both shop and presentment currencies
		/// </summary>
		[Newtonsoft.Json.JsonProperty("discounted_price_set")]
		[XmlElement("discounted-price-set")]
		public PriceSet DiscountedPriceSet { get; set; }


		/// <summary>
		/// The phone number to use for the shipping service.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("phone")]
		[XmlElement("phone")]
		public string Phone { get; set; }


		/// <summary>
		/// The price of the shipping method on the order, before any discounts have been applied.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("price")]
		[XmlElement("price")]
		public decimal? Price { get; set; }


		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("price_set")]
		[XmlElement("price-set")]
		public PriceSet PriceSet { get; set; }


		/// <summary>
		/// The ID of the requested fulfillment service.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("requested_fulfillment_service_id")]
		[XmlElement("requested-fulfillment-service-id")]
		public long? RequestedFulfillmentServiceId { get; set; }


		/// <summary>
		/// Unique identifier of the normalized shipping line.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("source")]
		[XmlElement("source")]
		public string Source { get; set; }


		/// <summary>
		/// Each shipping line has a corresponding tax-line resource that breaks down the tax line entries.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("tax_lines")]
		[XmlArray("tax-lines")]
		[XmlArrayItem("tax-line")]
		public TaxLine[] TaxLines { get; set; }


		/// <summary>
		/// Only returned if the shipping line has a value for the source attribute. Otherwise, Use the code attribute instead.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("title")]
		[XmlElement("title")]
		public string Title { get; set; }
	}
}
