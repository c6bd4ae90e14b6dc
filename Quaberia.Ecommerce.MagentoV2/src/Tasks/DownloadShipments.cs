/*
 * Exports Magento shipments through the date-filterable download base and can attach the related
 * customer, order and product records to each shipment. Initialise builds one helper per related
 * type on the shared ApiClient, so it has to run before ProcessRecord uses those helpers. Each
 * export flag triggers its own lookup. Every helper call gets the parent's log and the
 * IgnoreRelatedRecordErrors setting.
 */
using RestSharp;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Export Shipments", "Workflow")]
	[HelpLink("magento-v2/export-shipments.html")]
	public class DownloadShipments : BaseMagentoV2DateFilterableDownloadTask<Shipment>
	{
		[Category("Export Settings")]
		[DisplayName("Export Customers")]
		[Description("Optionally export the related customer record to the record.")]
		public bool ExportCustomers { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Orders")]
		[Description("Optionally export details of the order for each record.")]
		public bool ExportOrders { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Products")]
		[Description("Optionally export the related product record for each order item.")]
		public bool ExportProducts { get; set; }

		[Category("Export Settings")]
		[DisplayName("Ignore Related Record Errors")]
		[Description("Set to true to ignore any errors that occur when fetching related records and continue the export regardless.")]
		public bool IgnoreRelatedRecordErrors { get; set; }

		private CustomerHelper _customerHelper;
		private OrderHelper _orderHelper;
		private ProductHelper _productHelper;

		public DownloadShipments()
			: base("magento_export_shipments.xml")
		{
			Name = "Export Shipments";
			ExportCustomers = false;
			ExportOrders = false;
			ExportProducts = false;
			IgnoreRelatedRecordErrors = false;
		}
		protected override void Initialise()
		{
			_customerHelper = new CustomerHelper(ApiClient);
			_orderHelper = new OrderHelper(ApiClient);
			_productHelper = new ProductHelper(ApiClient);
		}

		protected override string GetResource()
		{
			return "shipments";
		}

		protected internal override void ProcessRecord(Shipment record)
		{
			// The base handling runs before any related record is attached.
			base.ProcessRecord(record);

			if (ExportCustomers)
			{
				// Each lookup uses the id stored on the shipment and overwrites whatever that
				// property already held.
				record.customer = _customerHelper.GetCustomer(record?.customer_id, Parent.Log, IgnoreRelatedRecordErrors);
			}

			if (ExportOrders)
			{
				record.order = _orderHelper.GetOrder(record?.order_id, Parent.Log, IgnoreRelatedRecordErrors);
			}

			if (ExportProducts)
			{
				// Products are fetched one request per item, so a shipment with three items makes
				// three product calls.
				if (record?.items?.Length > 0) //Shipment Items
				{
					foreach (var item in record.items)
					{
						item.product = _productHelper.GetProduct(item.product_id, Parent.Log, IgnoreRelatedRecordErrors);
					}

					// Order item products are filled only when ExportOrders and ExportProducts are
					// both on and the shipment itself has items. If the shipment has no items, the
					// attached order's items stay without products.
					if (ExportOrders)
					{
						if (record?.order?.items?.Length > 0) //Order Items
						{
							foreach (var item in record.order.items)
							{
								item.product = _productHelper.GetProduct(item.product_id, Parent.Log, IgnoreRelatedRecordErrors);
							}
						}
					}
				}
			}
		}
	}
}
