using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>An order as the order list gives it (sales_order.list).</summary>
	[Serializable]
	public class Order : BaseObject
	{
		public string order_id { get; set; }
		public string increment_id { get; set; }
		public string status { get; set; }
		public string state { get; set; }
		public string store_id { get; set; }
		public string customer_id { get; set; }
		public string customer_email { get; set; }
		public string customer_firstname { get; set; }
		public string customer_lastname { get; set; }
		public string customer_is_guest { get; set; }
		public string grand_total { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return increment_id; }
		}

		public static Order[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, XmlRpcStruct filters)
		{
			return Call<Order[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order.list", filters);
		}

		public static OrderInfo Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string incrementId)
		{
			return Call<OrderInfo>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order.info", incrementId);
		}

		/// <summary>Sets the order's status, with a comment in its history.</summary>
		public static bool AddComment(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string incrementId, string status, string comment, bool notify)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "sales_order.addComment", incrementId, status, comment, notify);
		}
	}

	/// <summary>An order with its lines, addresses and payment (sales_order.info).</summary>
	[Serializable]
	public class OrderInfo : Order
	{
		public string shipping_method { get; set; }
		public string shipping_description { get; set; }
		public string shipping_amount { get; set; }
		public string subtotal { get; set; }
		public string tax_amount { get; set; }
		public string order_currency_code { get; set; }
		public string comment { get; set; }
		public OrderAddress billing_address { get; set; }
		public OrderAddress shipping_address { get; set; }
		public OrderPayment payment { get; set; }
		public OrderProduct[] items { get; set; }
	}

	[Serializable]
	public class OrderProduct
	{
		public string item_id { get; set; }
		public string product_id { get; set; }
		public string sku { get; set; }
		public string name { get; set; }
		public string price { get; set; }
		public string qty_ordered { get; set; }
		public string qty_invoiced { get; set; }
		public string qty_shipped { get; set; }
		public string qty_refunded { get; set; }
		public string row_total { get; set; }
	}

	[Serializable]
	public class OrderAddress
	{
		public string mode { get; set; }
		public string address_type { get; set; }
		public string firstname { get; set; }
		public string lastname { get; set; }
		public string company { get; set; }
		public string street { get; set; }
		public string city { get; set; }
		public string region { get; set; }
		public string postcode { get; set; }
		public string country_id { get; set; }
		public string telephone { get; set; }
		public string email { get; set; }
	}

	[Serializable]
	public class OrderPayment
	{
		public string method { get; set; }
		public string amount_ordered { get; set; }
		public string amount_paid { get; set; }
	}
}
