/*
 * Defines an order record with its payment details, addresses, typed line collections and meta,
 * plus the list and single-record wrappers that responses are unwrapped from. Numeric, date and
 * flag fields are nullable, so a member missing from the response stays null rather than becoming
 * zero or false. Meta follows the same two-property scheme as Customer: raw JSON tokens go into
 * woo_order_meta, and XML output reads the converted quaberia_order_meta. The ShouldSerialize
 * methods drop each line collection from output when it is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using RestSharp.Serializers;
using Newtonsoft.Json;
using Quaberia.Ecommerce.WooCommerce.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
	/// <summary>
	/// Under XmlSerializer the root element is named "order", matching the JsonRoot name.
	/// </summary>
	[XmlRoot("order")]
	[JsonRoot("order")]
	public class Order : BaseObject
	{
		public string order_number { get; set; }

		public DateTime? completed_at { get; set; }

		public string status { get; set; }

		public string currency { get; set; }

		public decimal? total { get; set; }

		public decimal? subtotal { get; set; }

		public int? total_line_items_quantity { get; set; }

		public decimal? total_tax { get; set; }

		public decimal? total_shipping { get; set; }

		public decimal? cart_tax { get; set; }

		public decimal? shipping_tax { get; set; }

		public decimal? total_discount { get; set; }

		public string shipping_methods { get; set; }

		public PaymentDetails payment_details { get; set; }

		public Address billing_address { get; set; }

		public Address shipping_address { get; set; }

		public string note { get; set; }

		public string customer_ip { get; set; }

		public string customer_user_agent { get; set; }

		public int? customer_id { get; set; }

		public string view_order_url { get; set; }

		/// <summary>
		/// With XmlSerializer each entry becomes a "line_item" element inside a line_items element;
		/// the other collections below follow the same pattern with their own item names.
		/// </summary>
		[XmlArrayItem("line_item")]
		public List<LineItem> line_items { get; set; }

		[XmlArrayItem("shipping_line")]
		public List<ShippingLine> shipping_lines { get; set; }

		[XmlArrayItem("tax_line")]
		public List<TaxLine> tax_lines { get; set; }

		[XmlArrayItem("fee_line")]
		public List<FeeLine> fee_lines { get; set; }

		[XmlArrayItem("coupon_line")]
		public List<CouponLine> coupon_lines { get; set; }

		/// <summary>
		/// Nested customer record, serialized with its own meta handling.
		/// </summary>
		public Customer customer { get; set; }

		/// <summary>The variable used to actually deserialize the order meta field from woo. Will be of type JTOken</summary>
		[XmlIgnore]
		[JsonProperty("order_meta")]
		public SerializableDictionary<string, JToken> woo_order_meta { get; set; }
		
		/// <summary>The order meta field as QuaberiaMeta objects, converted from the deserialized value when one is present</summary>
		[JsonIgnore]
		[XmlElement("order_meta")]
		public SerializableDictionary<string, QuaberiaMeta> quaberia_order_meta 
		{ 
			get
			{
				// Converted raw meta takes priority: a value assigned through the setter is
				// returned only while woo_order_meta is null or empty, and every read of the
				// converted form returns a fresh dictionary.
				if(woo_order_meta != null && woo_order_meta.Count > 0)
				{
					return woo_order_meta.ConvertToQuaberiaMeta();
				}
				else
				{
					return _quaberia_order_meta;
				}
			}
			set
			{
				_quaberia_order_meta = value;
			}
		}
		private SerializableDictionary<string, QuaberiaMeta> _quaberia_order_meta;

		/// <summary>
		/// Json.NET and XmlSerializer both call ShouldSerialize plus the property name, so an empty
		/// line_items list produces no element at all rather than an empty array.
		/// </summary>
		public bool ShouldSerializeline_items()
		{
			return !this.line_items.IsNullOrEmpty();
		}

		public bool ShouldSerializeshipping_lines()
		{
			return !this.shipping_lines.IsNullOrEmpty();
		}

		public bool ShouldSerializetax_lines()
		{
			return !this.tax_lines.IsNullOrEmpty();
		}

		public bool ShouldSerializefee_lines()
		{
			return !this.fee_lines.IsNullOrEmpty();
		}

		public bool ShouldSerializecoupon_lines()
		{
			return !this.coupon_lines.IsNullOrEmpty();
		}

		public Order()
		{
		}
	}

	/// <summary>
	/// Payment method and status; paid is nullable, so an absent flag is kept distinct from false.
	/// </summary>
	public class PaymentDetails
	{
		public string method_id { get; set; }
		public string method_title { get; set; }
		public bool? paid { get; set; }
		public string transaction_id { get; set; }

		public PaymentDetails()
		{

		}
	}

	/// <summary>
	/// One product line; the totals are kept as sent and are not recomputed from price and quantity
	/// here.
	/// </summary>
	public class LineItem
	{
		public int? id { get; set; }

		public decimal? subtotal { get; set; }

		public decimal? subtotal_tax { get; set; }

		public decimal? total { get; set; }

		public decimal? total_tax { get; set; }

		public decimal? price { get; set; }

		public int? quantity { get; set; }

		public string tax_class { get; set; }

		public string name { get; set; }

		public int? product_id { get; set; }

		public string sku { get; set; }

		/// <summary>
		/// Item meta entries, written as "meta" elements under XmlSerializer.
		/// </summary>
		[XmlArrayItem("meta")]
		public List<Meta> meta { get; set; }
	}

	public class ShippingLine
	{
		public int? id { get; set; }

		public string method_id { get; set; }

		public string method_title { get; set; }

		public decimal? total { get; set; }
	}

	public class TaxLine
	{
		public int? id { get; set; }

		public int? rate_id { get; set; }

		public string code { get; set; }

		public string title { get; set; }

		public decimal? total { get; set; }

		public bool? compound { get; set; }
	}

	public class FeeLine
	{
		public int? id { get; set; }

		public string title { get; set; }

		public bool? taxable { get; set; }

		public string tax_class { get; set; }

		public decimal? total { get; set; }

		public decimal? total_tax { get; set; }
	}

	public class CouponLine
	{
		public int? id { get; set; }

		public string code { get; set; }

		public decimal? amount { get; set; }
	}

	/// <summary>
	/// A key, label and value triple, all held as strings, attached to line items.
	/// </summary>
	public class Meta
	{
		public string key { get; set; }

		public string label { get; set; }

		public string value { get; set; }

		public Meta()
		{
		}
	}

	/// <summary>
	/// Matches a body holding an orders array; the constructor starts it empty, so AsList gives an
	/// empty list unless null is assigned later.
	/// </summary>
	public class OrderList : IListWrapper<Order>
	{
		[System.Xml.Serialization.XmlArrayItem("order")]
		public List<Order> orders { get; set; }

		public OrderList()
		{
			this.orders = new List<Order>();
		}

		public List<Order> AsList()
		{
			return this.orders;
		}
	}

	/// <summary>
	/// Matches a body with a single order member; GetRecord returns null when that member was
	/// absent.
	/// </summary>
	public class OrderWrapper : IRecordWrapper<Order>
	{
		public Order order { get; set; }

		public Order GetRecord()
		{
			return order;
		}
	}
}
