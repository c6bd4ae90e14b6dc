using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>A product (catalog_product.list, catalog_product.info), and what the imports send.</summary>
	[Serializable]
	public class Product : BaseObject
	{
		public string product_id { get; set; }
		public string sku { get; set; }
		public string name { get; set; }
		public string set { get; set; }
		public string type { get; set; }
		public string description { get; set; }
		public string short_description { get; set; }
		public string price { get; set; }
		public string weight { get; set; }
		public string qty { get; set; }
		public string is_in_stock { get; set; }
		public string tax_class_id { get; set; }
		public string status { get; set; }
		public string visibility { get; set; }
		public string[] category_ids { get; set; }
		public string[] categories { get; set; }
		public string[] website_ids { get; set; }
		public ProductGroupPrice[] group_price { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }
		public bool should_create { get; set; }
		public bool should_update { get; set; }

		public Product()
		{
			should_create = true;
			should_update = true;
		}

		[XmlIgnore]
		public override string internal_id
		{
			get { return product_id; }
		}

		public static Product[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, XmlRpcStruct filters)
		{
			return Call<Product[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product.list", filters);
		}

		public static Product Info(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, object productId)
		{
			return Call<Product>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product.info", productId);
		}

		/// <summary>Arguments: type, attribute set, SKU and the product data; answers the new id.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product.create", args);
		}

		/// <summary>Arguments: the product id and the product data.</summary>
		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product.update", args);
		}
	}

	[Serializable]
	public class ProductGroupPrice
	{
		public string website_id { get; set; }
		public string all_groups { get; set; }
		public string cust_group { get; set; }
		public string price { get; set; }
	}

	[Serializable]
	public class ProductTierPrice : BaseObject
	{
		public string customer_group_id { get; set; }
		public string website { get; set; }
		public string qty { get; set; }
		public string price { get; set; }

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int productId, ProductTierPrice[] tierPrices)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute_tier_price.update", productId, tierPrices);
		}
	}

	/// <summary>The tier prices of one SKU, as the tier price import reads and writes them.</summary>
	[Serializable]
	public class ProductPrice : BaseObject
	{
		public string sku { get; set; }
		public List<ProductTierPrice> prices { get; set; }

		public ProductPrice()
		{
			prices = new List<ProductTierPrice>();
		}
	}

	[Serializable]
	public class Inventory : BaseObject
	{
		public string sku { get; set; }
		public string product_id { get; set; }
		public string qty { get; set; }
		public string is_in_stock { get; set; }

		/// <summary>Arguments: the SKU or product id and the stock data.</summary>
		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, params object[] args)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "cataloginventory_stock_item.update", args);
		}
	}

	/// <summary>The images to put on one product, named by product_id or SKU.</summary>
	[Serializable]
	public class ProductMedia : BaseObject
	{
		public string product_id { get; set; }
		public string sku { get; set; }
		public ProductImage[] data { get; set; }
	}

	[Serializable]
	public class ProductImage : BaseObject
	{
		public ProductImageFile file { get; set; }
		public string label { get; set; }
		public string position { get; set; }
		public string[] types { get; set; }
		public string exclude { get; set; }

		public ProductImage()
		{
			file = new ProductImageFile();
		}

		/// <summary>Answers the file name the shop gave the image.</summary>
		public static string Create(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int productId, ProductImage image)
		{
			return Call<string>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute_media.create", productId, image);
		}

		public static bool Update(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int productId, string file, ProductImage image)
		{
			return Call<bool>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute_media.update", productId, file, image);
		}
	}

	[Serializable]
	public class ProductImageFile
	{
		public string name { get; set; }
		public string content { get; set; }
		public string mime { get; set; }
	}

	/// <summary>An image a product has (catalog_product_attribute_media.list).</summary>
	[Serializable]
	public class ProductImageList : BaseObject
	{
		public string file { get; set; }
		public string label { get; set; }
		public string position { get; set; }
		public string exclude { get; set; }
		public string url { get; set; }
		public string[] types { get; set; }

		public static ProductImageList[] List(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, int productId)
		{
			return Call<ProductImageList[]>(apiUrl, keepAlive, authUser, authPassword, sessionId, "catalog_product_attribute_media.list", productId);
		}
	}
}
