using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>An invoice as the invoice list gives it (sales_order_invoice.list).</summary>
	[Serializable]
	public class Invoice : BaseObject
	{
		public string invoice_id { get; set; }
		public string increment_id { get; set; }
		public string order_id { get; set; }
		public string order_increment_id { get; set; }
		public string state { get; set; }
		public string grand_total { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return increment_id; }
		}

		public static Invoice[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, XmlRpcStruct filters)
		{
			return Call<Invoice[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_invoice.list", filters);
		}

		public static InvoiceInfo Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string incrementId)
		{
			return Call<InvoiceInfo>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_invoice.info", incrementId);
		}

		/// <summary>Invoices the order, whole or by the quantities given per order item id; answers the invoice's increment id.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string orderIncrementId, XmlRpcStruct itemsQty = null)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_invoice.create", orderIncrementId, itemsQty ?? new XmlRpcStruct());
		}
	}

	/// <summary>An invoice with its lines (sales_order_invoice.info).</summary>
	[Serializable]
	public class InvoiceInfo : Invoice
	{
		public InvoiceProduct[] items { get; set; }

		public InvoiceInfo()
		{
			items = new InvoiceProduct[0];
		}
	}

	[Serializable]
	public class InvoiceProduct
	{
		public string order_item_id { get; set; }
		public string sku { get; set; }
		public string name { get; set; }
		public string qty { get; set; }
		public string price { get; set; }
	}

	/// <summary>A credit memo as the list gives it (sales_order_creditmemo.list), and what the import sends.</summary>
	[Serializable]
	public class CreditMemo : BaseObject
	{
		public string creditmemo_id { get; set; }
		public string increment_id { get; set; }
		public string order_id { get; set; }
		public string order_increment_id { get; set; }
		public string state { get; set; }
		public string grand_total { get; set; }
		public string shipping_amount { get; set; }
		public string adjustment_positive { get; set; }
		public string adjustment_negative { get; set; }
		public CreditMemoQty[] qtys { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return increment_id; }
		}

		public static CreditMemo[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, XmlRpcStruct filters)
		{
			return Call<CreditMemo[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_creditmemo.list", filters);
		}

		public static CreditMemoInfo Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string incrementId)
		{
			return Call<CreditMemoInfo>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_creditmemo.info", incrementId);
		}

		/// <summary>Refunds the order by the credit memo's quantities; answers the credit memo's increment id.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string orderIncrementId, CreditMemo creditMemo, string comment, bool notifyCustomer, bool includeComment)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_creditmemo.create", orderIncrementId, creditMemo, comment, notifyCustomer, includeComment);
		}
	}

	/// <summary>A credit memo with its lines (sales_order_creditmemo.info).</summary>
	[Serializable]
	public class CreditMemoInfo : CreditMemo
	{
		public CreditMemoItem[] items { get; set; }
	}

	[Serializable]
	public class CreditMemoItem
	{
		public string order_item_id { get; set; }
		public string sku { get; set; }
		public string name { get; set; }
		public string qty { get; set; }
		public string price { get; set; }
	}

	[Serializable]
	public class CreditMemoQty
	{
		public string order_item_id { get; set; }
		public string qty { get; set; }
	}

	/// <summary>A shipment to create for an order, with its tracking number.</summary>
	[Serializable]
	public class ItemShipment : BaseObject
	{
		public string increment_id { get; set; }
		public string order_increment_id { get; set; }
		public string tracking_number { get; set; }
		public ShipmentItem[] items { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		public ItemShipment()
		{
			items = new ShipmentItem[0];
		}

		[XmlIgnore]
		public override string internal_id
		{
			get { return increment_id; }
		}

		/// <summary>Ships the order, whole or by the quantities given per order item id; answers the shipment's increment id.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string orderIncrementId, XmlRpcStruct itemsQty = null)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_shipment.create", orderIncrementId, itemsQty ?? new XmlRpcStruct());
		}

		/// <summary>Adds a tracking number (carrier "custom") to the shipment.</summary>
		public static string AddTrack(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string shipmentIncrementId, string trackNumber)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order_shipment.addTrack", shipmentIncrementId, "custom", "Tracking", trackNumber);
		}
	}

	[Serializable]
	public class ShipmentItem
	{
		public string order_item_id { get; set; }
		public string sku { get; set; }
		public string name { get; set; }
		public string qty { get; set; }
	}
}
