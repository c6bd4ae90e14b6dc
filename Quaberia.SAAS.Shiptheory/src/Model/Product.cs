/*
 * Product line of a shipment, mapped to snake-case JSON keys. Quantity, value and weight are
 * nullable, so absent values deserialize as null, and commodity details sit alongside them.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Shiptheory.Model
{
	public class Product
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("sku")]
		public string Sku { get; set; }

		[JsonProperty("qty")]
		public int? Qty { get; set; }

		[JsonProperty("value")]
		public double? Value { get; set; }

		[JsonProperty("weight")]
		public double? Weight { get; set; }

		[JsonProperty("commodity_code")]
		public string CommodityCode { get; set; }

		[JsonProperty("commodity_description")]
		public string CommodityDescription { get; set; }

		[JsonProperty("commodity_manucountry")]
		public string CommodityManufactureCountry { get; set; }
	}
}
