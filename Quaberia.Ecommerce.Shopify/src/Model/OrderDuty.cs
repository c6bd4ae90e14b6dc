using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// One duty on an order, carried as both Shopify JSON and XML. The JSON names use underscores
	/// and the XML names use hyphens, so renaming either breaks only that one format. Nullable
	/// members let a missing field stay absent rather than becoming zero.
	/// </summary>
	[Serializable()]
	public class OrderDuty
	{
		/// <summary>
		/// The universal identifier for the duty.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("id")]
		[XmlElement("id")]
		public long? Id { get; set; }

		/// <summary>
		/// The six-digit Harmonized System code for the duty.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("harmonized_system_code")]
		[XmlElement("harmonized-system-code")]
		public string HarmonizedSystemCode { get; set; }

		/// <summary>
		/// The ISO 3166-1 alpha-2 country code of the duty’s origin.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("country_code_of_origin")]
		[XmlElement("country-code-of-origin")]
		public string CountryCodeOfOrigin { get; set; }

		/// <summary>
		/// The total amount of the duty represented in shop currency data.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("shop_money")]
		[XmlElement("shop-money")]
		public Money ShopMoney { get; set; }

		/// <summary>
		/// The total amount of the duty represented in presentment currency data.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("presentment_money")]
		[XmlElement("presentment-money")]
		public Money PresentmentMoney { get; set; }

		/// <summary>
		/// Each resource has a corresponding tax-lines resource that breaks down the tax line entries..
		/// </summary>
		[Newtonsoft.Json.JsonProperty("tax_lines")]
		[XmlArray("tax-lines")]
		[XmlArrayItem("tax-line")]
		public TaxLine[] TaxLines { get; set; }

		/// <summary>
		/// The universal identifier for the duty that can be used in the Admin API and the Storefront API.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("admin_graphql_api_id")]
		[XmlElement("admin-graphql-api-id")]
		public string AdminGraphqlApiId { get; set; }
	}
}
