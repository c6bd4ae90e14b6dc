/*
 * Defines a customer record and the two shapes a response can wrap it in. Meta from JSON lands in
 * woo_customer_meta as raw tokens, and XML output reads quaberia_customer_meta instead, which
 * converts those tokens on every read and otherwise falls back to whatever value was last set.
 * CustomerList exposes a "customers" array as a list, and CustomerWrapper unwraps a single
 * "customer" member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RestSharp.Serializers;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerce.Extensions;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
	[XmlRoot("customer")]
	[JsonRoot("customer")]
	public class Customer : BaseObject
	{
		public string email { get; set; }

		public string first_name { get; set; }

		public string last_name { get; set; }

		public string username { get; set; }

		public string password { get; set; }

		public int? last_order_id { get; set; }

		public DateTime? last_order_date { get; set; }

		public int? orders_count { get; set; }

		public decimal? total_spent { get; set; }

		public string avatar_url { get; set; }

		public Address billing_address { get; set; }

		public Address shipping_address { get; set; }

		/// <summary>The variable used to deserialize the customer meta field from WooCommerce. Will be of type JTOken</summary>
		[XmlIgnore]
		[JsonProperty("customer_meta")]
		public SerializableDictionary<string, JToken> woo_customer_meta { get; set; }

		/// <summary>The customer meta field as QuaberiaMeta objects, converted from the deserialized value when one is present</summary>
		[JsonIgnore]
		[XmlElement("customer_meta")]
		public SerializableDictionary<string, QuaberiaMeta> quaberia_customer_meta
		{
			get
			{
				// Non-empty raw meta wins over the stored value, so a value passed to the setter
				// is only seen while woo_customer_meta is null or empty. Each read builds a new
				// dictionary, so edits made to the returned one are not kept.
				if (woo_customer_meta != null && woo_customer_meta.Count > 0)
				{
					return woo_customer_meta.ConvertToQuaberiaMeta();
				}
				else
				{
					return _quaberia_customer_meta;
				}
			}
			set
			{
				_quaberia_customer_meta = value;
			}
		}
		private SerializableDictionary<string, QuaberiaMeta> _quaberia_customer_meta;

		public Customer()
		{
		}
	}

	/// <summary>
	/// Matches a body holding a customers array; the constructor starts the list empty, so AsList
	/// returns an empty list rather than null unless null is assigned later.
	/// </summary>
	public class CustomerList : IListWrapper<Customer>
	{
		
		[System.Xml.Serialization.XmlArrayItem("customer")]
		public List<Customer> customers { get; set; }

		public CustomerList()
		{
			this.customers = new List<Customer>();
		}

		public List<Customer> AsList()
		{
			return this.customers;
		}
	}

	/// <summary>
	/// Matches a body with a single customer member; GetRecord returns null when that member was
	/// absent.
	/// </summary>
	public class CustomerWrapper : IRecordWrapper<Customer>
	{
		public Customer customer { get; set; }

		public Customer GetRecord()
		{
			return customer;
		}
	}
}
