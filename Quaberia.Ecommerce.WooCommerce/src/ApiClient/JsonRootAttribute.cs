/*
 * Attribute that stores one root name, such as "customer" on Customer, for a class to carry.
 */
using System;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient
{
	public class JsonRootAttribute : Attribute
	{
		public string RootName { get; set; }

		public JsonRootAttribute(string root)
		{
			RootName = root;
		}
	}
}
