/*
 * Holds one postal and contact address as plain strings, used for both billing and shipping on
 * customers and orders; with no renaming attributes, each property name is used as-is as the JSON
 * or XML member name.
 */
namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
	public class Address
	{
		public string first_name { get; set; }

		public string last_name { get; set; }

		public string company { get; set; }

		public string address_1 { get; set; }

		public string address_2 { get; set; }

		public string city { get; set; }

		public string state { get; set; }

		public string postcode { get; set; }

		public string country { get; set; }

		public string email { get; set; }

		public string phone { get; set; }

		public Address()
		{

		}
	}
}
