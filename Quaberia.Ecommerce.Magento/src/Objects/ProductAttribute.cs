using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>A product attribute (catalog_product_attribute.list and .info).</summary>
	[Serializable]
	public class ProductAttribute : BaseObject
	{
		public string attribute_id { get; set; }
		public string attribute_code { get; set; }
		public string code { get; set; }
		public string type { get; set; }
		public string frontend_input { get; set; }
		public string scope { get; set; }
		public string default_value { get; set; }
		public string is_unique { get; set; }
		public string is_required { get; set; }
		public string required { get; set; }
		public string is_configurable { get; set; }
		public string is_searchable { get; set; }
		public string is_visible_in_advanced_search { get; set; }
		public string is_comparable { get; set; }
		public string is_used_for_promo_rules { get; set; }
		public string is_visible_on_front { get; set; }
		public string used_in_product_listing { get; set; }
		public string[] apply_to { get; set; }
		public ProductAttributeAdditionalFields additional_fields { get; set; }
		public ProductAttributeFrontendLabel[] frontend_label { get; set; }
		public ProductAttributeOption[] options { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return attribute_id; }
		}

		public static ProductAttribute[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int attributeSetId)
		{
			return Call<ProductAttribute[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.list", attributeSetId);
		}

		/// <summary>The attribute with the id or code given.</summary>
		public static ProductAttribute Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string attribute)
		{
			return Call<ProductAttribute>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.info", attribute);
		}

		public static ProductAttributeOption[] Options(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string attribute)
		{
			return Call<ProductAttributeOption[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.options", attribute);
		}

		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, ProductAttribute attribute)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.create", attribute);
		}

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string attributeId, ProductAttribute attribute)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.update", attributeId, attribute);
		}

		public static bool AddOption(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string attributeId, ProductAttributeOptionAdd option)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute.addOption", attributeId, option);
		}
	}

	[Serializable]
	public class ProductAttributeAdditionalFields
	{
		public string is_filterable { get; set; }
		public string is_filterable_in_search { get; set; }
		public string position { get; set; }
		public string used_for_sort_by { get; set; }
		public string is_html_allowed_on_front { get; set; }
	}

	[Serializable]
	public class ProductAttributeFrontendLabel
	{
		public string store_id { get; set; }
		public string label { get; set; }
	}

	[Serializable]
	public class ProductAttributeOption : BaseObject
	{
		public string attribute { get; set; }
		public string value { get; set; }
		public string label { get; set; }
	}

	/// <summary>An option to add to an attribute, with its label per store.</summary>
	[Serializable]
	public class ProductAttributeOptionAdd
	{
		public ProductAttributeOptionLabel[] label { get; set; }
		public int order { get; set; }
		public int is_default { get; set; }
	}

	[Serializable]
	public class ProductAttributeOptionLabel
	{
		public string[] store_id { get; set; }
		public string value { get; set; }

		public ProductAttributeOptionLabel()
		{
		}

		/// <summary>The label for the admin store (0).</summary>
		public ProductAttributeOptionLabel(string value)
		{
			store_id = new[] { "0" };
			this.value = value;
		}
	}

	[Serializable]
	public class ProductAttributeSet : BaseObject
	{
		public string set_id { get; set; }
		public string name { get; set; }

		public static ProductAttributeSet[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId)
		{
			return Call<ProductAttributeSet[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute_set.list");
		}
	}
}
