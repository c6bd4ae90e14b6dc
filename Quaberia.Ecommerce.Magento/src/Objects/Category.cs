using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>A product category (catalog_category.info), and what the imports send.</summary>
	[Serializable]
	public class Category : BaseObject
	{
		public string category_id { get; set; }
		public string parent_id { get; set; }
		public string parent_name { get; set; }
		public string name { get; set; }
		public string is_active { get; set; }
		public string position { get; set; }
		public string level { get; set; }
		public string include_in_menu { get; set; }
		public string[] available_sort_by { get; set; }
		public string default_sort_by { get; set; }
		public string description { get; set; }
		public string url_key { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }

		[XmlIgnore]
		public override string internal_id
		{
			get { return category_id; }
		}

		/// <summary>The category tree, from the root or from the parent id given.</summary>
		public static CategoryTree Tree(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
		{
			return Call<CategoryTree>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_category.tree", args);
		}

		public static Category Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string categoryId)
		{
			return Call<Category>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_category.info", categoryId);
		}

		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string parentId, Category category)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_category.create", parentId, category);
		}

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string categoryId, Category category)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_category.update", categoryId, category);
		}

		public static bool Move(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string categoryId, string parentId)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_category.move", categoryId, parentId);
		}
	}

	/// <summary>A node of the category tree with its children.</summary>
	[Serializable]
	public class CategoryTree
	{
		public string category_id { get; set; }
		public string parent_id { get; set; }
		public string name { get; set; }
		public string is_active { get; set; }
		public string position { get; set; }
		public string level { get; set; }
		public CategoryTree[] children { get; set; }

		public CategoryTree()
		{
			children = new CategoryTree[0];
		}

		/// <summary>The node as a category record.</summary>
		[XmlIgnore]
		public Category category
		{
			get
			{
				return new Category { category_id = category_id, parent_id = parent_id, name = name, is_active = is_active, position = position, level = level };
			}
		}
	}
}
