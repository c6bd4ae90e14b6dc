using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// A stock level for a product, sent to products/{id}/stock. The product is named by its Id or
	/// ProductCode and is not sent.
	/// </summary>
	public class ProductStock : BaseEkmObject
	{
		[JsonIgnore]
		public Product Product { get; set; }

		[JsonProperty("number_in_stock")]
		public long? Stock { get; set; }

		[JsonProperty("total_product_stock")]
		public long? TotalProductStock { get; set; }
	}
}
