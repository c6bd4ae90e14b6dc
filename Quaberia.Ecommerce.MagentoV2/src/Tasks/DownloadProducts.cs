/*
 * Exports Magento products through the shared date-filterable download base. The constructor
 * passes the "magento_export_products.xml" file name to the base, and GetResource supplies the
 * "products" resource.
 */
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Export Products", "Workflow")]
	[HelpLink("magento-v2/export-products.html")]
	public class DownloadProducts : BaseMagentoV2DateFilterableDownloadTask<Product>
	{
		public DownloadProducts()
			: base("magento_export_products.xml")
		{
			Name = "Export Products";
		}

		protected override string GetResource()
		{
			return "products";
		}
	}
}
