using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Helpers
{
	public static class ProductHelper
	{
		/// <summary>Looks the SKU up in the shop; productId is its id, or 0.</summary>
		public static bool ProductExists(string sku, Site site, out int productId)
		{
			productId = 0;
			if (string.IsNullOrEmpty(sku))
				return false;
			var skuFilter = new XmlRpcStruct();
			skuFilter.Add(FilterType.eq.ToString(), sku);
			var filters = new XmlRpcStruct();
			filters.Add("sku", skuFilter);
			Product[] products = Product.List(site.Url, site.KeepAlive, site.HttpAuthUser, site.HttpAuthPassword, site.SessionId, filters);
			return products.Length > 0 && int.TryParse(products[0].product_id, out productId);
		}
	}
}
