using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>A customer (customer.list, customer.info), with the default addresses the tasks add.</summary>
	[Serializable]
	public class Customer : BaseObject
	{
		public string customer_id { get; set; }
		public string email { get; set; }
		public string firstname { get; set; }
		public string middlename { get; set; }
		public string lastname { get; set; }
		public string prefix { get; set; }
		public string suffix { get; set; }
		public string group_id { get; set; }
		public string website_id { get; set; }
		public string store_id { get; set; }
		public string taxvat { get; set; }
		public string dob { get; set; }
		public string gender { get; set; }
		public string password_hash { get; set; }
		public string default_billing { get; set; }
		public string default_shipping { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }
		public CustomerAddress default_billing_address { get; set; }
		public CustomerAddress default_shipping_address { get; set; }
		public CustomerAddress[] AddressBook { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return customer_id; }
		}

		public static Customer[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, XmlRpcStruct filters)
		{
			return Call<Customer[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer.list", filters);
		}

		public static Customer Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int customerId)
		{
			return Call<Customer>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer.info", customerId);
		}

		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, Customer customer)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer.create", customer);
		}

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int customerId, Customer customer)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer.update", customerId, customer);
		}
	}

	[Serializable]
	public class CustomerAddress : BaseObject
	{
		public string customer_address_id { get; set; }
		public string customer_id { get; set; }
		public string firstname { get; set; }
		public string lastname { get; set; }
		public string company { get; set; }
		public string street { get; set; }
		public string city { get; set; }
		public string region { get; set; }
		public string region_id { get; set; }
		public string postcode { get; set; }
		public string country_id { get; set; }
		public string telephone { get; set; }
		public string fax { get; set; }
		public bool is_default_billing { get; set; }
		public bool is_default_shipping { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		public static CustomerAddress[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string customerId)
		{
			return Call<CustomerAddress[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer_address.list", customerId);
		}

		public static CustomerAddress Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int addressId)
		{
			return Call<CustomerAddress>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer_address.info", addressId);
		}

		/// <summary>Adds the address to the customer its customer_id names.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, CustomerAddress address)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer_address.create", address.customer_id, address);
		}

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int addressId, CustomerAddress address)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer_address.update", addressId, address);
		}
	}

	[Serializable]
	public class CustomerGroup : BaseObject
	{
		public string customer_group_id { get; set; }
		public string customer_group_code { get; set; }

		public static CustomerGroup[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId)
		{
			return Call<CustomerGroup[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "customer_group.list");
		}
	}

	[Serializable]
	public class Store : BaseObject
	{
		public string store_id { get; set; }
		public string code { get; set; }
		public string website_id { get; set; }
		public string group_id { get; set; }
		public string name { get; set; }
		public string sort_order { get; set; }
		public string is_active { get; set; }

		public static Store[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId)
		{
			return Call<Store[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "store.list");
		}
	}
}
