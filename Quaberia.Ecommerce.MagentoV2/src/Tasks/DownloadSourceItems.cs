/*
 * Exports Magento inventory source items and, when ExportProducts is on, attaches the product that
 * matches each item's SKU. Fetched products are kept per SKU in ProductCache. Initialise creates
 * the cache or empties it, so each distinct SKU costs one request between Initialise calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Export Source Items", "Workflow")]
	public class DownloadSourceItems : BaseMagentoV2DownloadTask<SourceItem>
	{
		[Category("Export Settings")]
		[DisplayName("Export Products")]
		[Description("Export Products")]
		public bool ExportProducts { get; set; }

		private Dictionary<string, Product> ProductCache;

		public DownloadSourceItems()
			: base("magento_export_source_items.xml")
		{
			Name = "Export Source Items";
			ExportProducts = false;
		}
		/// <summary>
		/// Initialises the ProductCache for each instance of the task.
		/// </summary>
		protected override void Initialise()
		{
			if (ProductCache == null)
			{
				ProductCache = new Dictionary<string, Product>();
				return;
			}
			ProductCache.Clear();
		}

		protected override string GetResource()
		{
			return "inventory/source-items";
		}

		protected internal override void ProcessRecord(SourceItem record)
		{
			// Items with a null or empty SKU get no product and make no request.
			if (ExportProducts && string.IsNullOrEmpty(record?.sku) == false)
			{
				if (!ProductCache.ContainsKey(record?.sku))
				{
					// The SKU is escaped as a single path segment, so a SKU of "AB/1" requests
					// "products/AB%2F1".
					MagentoRestRequest request = new MagentoRestRequest
					{
						Resource = "products/" + System.Uri.EscapeDataString(record.sku)
					};

					var resp = ApiClient.Execute<Product>(request);
					if (resp != null && resp.Data != null && !string.IsNullOrEmpty(resp.Data.unique_id))
						record.product = resp.Data;

					// The response data is stored under the SKU even when the check above did not
					// assign it. A later record with the same SKU takes that stored value instead
					// of asking again.
					ProductCache.Add(record?.sku, resp.Data);
				}
				else
				{
					record.product = ProductCache[record?.sku];
				}
			}
		}
	}
}
