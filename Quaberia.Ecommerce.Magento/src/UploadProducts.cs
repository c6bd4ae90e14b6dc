/*
 * Imports Product records into Magento over the XML-RPC API, creating or updating each one by SKU
 * and then setting its stock. Initialise caches the category tree when category lookup is enabled,
 * UploadRecord handles one product per call, and DeInitialise drops the cache. For each product,
 * UploadRecord checks the create and update flags and the SKU, looks the product up by SKU, and
 * runs Validate. It then maps category names from a configured field to ids against the cached
 * tree, creating missing categories when allowed, before calling Create or Update and then
 * ProcessInventory. Problems are added to the product's Errors list and written to the parent log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;
using CategoryLookupSetting = Quaberia.Ecommerce.MagentoV2.Objects.CategoryLookupSetting;

namespace Quaberia.Ecommerce.Magento
{
	/// <summary>
	/// A UploadBase task to import Product objects into Magento.
	/// </summary>
	[Task("Import Products", "Workflow")]
	[HelpLink("magento/import-products.html")]
	[Serializable]
	public class UploadProducts : UploadBase<Product>
	{
		/// <summary>
		/// The cached category tree that is built when the task is initialised.
		/// </summary>
		/// <remarks>
		/// This means that if a category is created during the run, then it won't be immediately available to lookup.
		/// Doing this initially means that the task doesn't need to query the API extensively.
		/// </remarks>
		private CategoryTree _cachedCategoryTree;

		/// <summary>
		/// Gets or sets the category lookup settings, allowing you to configure if and how Magento category information is
		/// provided in the impoted product data compared with an existing Magento category tree.  You may optionally automatically
		/// create any categories that don't already exist.
		/// </summary>
		[Category("Import Settings"), DisplayName("Import Categories"), Description("Settings for providing Magento category information " +
			"within the imported product data and optionally automatically creating any that don't exist."),
		TypeConverter(typeof(ExpandableObjectConverter))]
		public CategoryLookupSetting CategoryLookupSetting { get; set; }

		/// <summary>
		/// Initialises a new instance of the UploadProducts class.
		/// </summary>
		public UploadProducts() : base("products")
		{
			Name = "Import Products";
			PreventReprocessing = false;
			CategoryLookupSetting = new CategoryLookupSetting();
			_cachedCategoryTree = null;
		}

		/// <summary>
		/// Initialises the task before it is run.
		/// </summary>
		protected override void Initialise()
		{
			// The tree is fetched once per run rather than per product. If the call fails, the
			// tree stays null and UploadRecord skips category handling for the rest of the run
			// while still importing products.
			if (CategoryLookupSetting.Enabled)
			{
				try
				{
					//Get the category tree
					_cachedCategoryTree = Category.Tree(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId);
				}
				catch (Exception e)
				{
					Parent.Log.Error(new Exception("An error occurred while retrieving the cached list of categories from Magento, the task will not be able to lookup categories.", e));
				}
			}
		}

		/// <summary>
		/// De-initialises the task when each task run is completed.  Use this to tidy up any connections, resources or variables
		/// that are no longer needed.
		/// </summary>
		protected override void DeInitialise()
		{
			// Clearing the cache means the next run starts either from a freshly fetched tree or,
			// if lookup is disabled, from none.
			_cachedCategoryTree = null;
		}

		/// <summary>
		/// Uploads a single Product to Magento.
		/// </summary>
		/// <param name="product">The product to upload.</param>
		/// <returns>Returns a boolean value indicating if the product was uploaded successfully.</returns>
		protected override bool UploadRecord(Product product)
		{
			bool updated = false;
			// These two checks throw outside the try below, so their exceptions leave UploadRecord
			// instead of being logged by LogError and turned into a false result.
			if (!product.should_create && !product.should_update)
			{
				throw new Exception("should_create and should_update are both set to false, so the product was not processed");
			}
			if (String.IsNullOrEmpty(product.sku))
			{
				throw new Exception("sku is a required field for products on Magento");
			}
			int productId;
			// productId receives the existing product's id when one is found. The exists flag
			// decides both the validation rules and whether the product is created or updated.
			bool productExists = ProductHelper.ProductExists(product.sku, Site, out productId);
			// Validate logs each problem itself, so an invalid product simply returns false
			// without any API write.
			if (Validate(product, productExists))
			{
				try
				{
					if (CategoryLookupSetting.Enabled && _cachedCategoryTree != null)
					{
						List<string> categories = new List<string>();
						bool categoriesProvided = false;
						// category_ids takes precedence over categories when both are set. Both
						// are then cleared, so only the merged list is assigned back.
						if (product.category_ids != null)
						{
							categories.AddRange(product.category_ids);
							categoriesProvided = true;
						}
						else if (product.categories != null)
						{
							categories.AddRange(product.categories);
							categoriesProvided = true;
						}
						product.categories = null;
						product.category_ids = null;
						bool newCategoriesCreated;
						// The out value is true whenever the product carries the configured
						// category field, even if no category was found or created.
						var newCategories = GetCategories(product, out newCategoriesCreated);
						if (newCategories != null)
						{
							categories.AddRange(newCategories);
						}
						// If neither an explicit list nor the lookup field was present,
						// category_ids stays null. Otherwise it becomes the merged list, which may
						// be empty.
						if (categoriesProvided || newCategoriesCreated)
						{
							product.category_ids = categories.ToArray();
						}
					}
					if (!productExists)
					{
						// A missing created_at is filled with the local time in the current
						// culture's format, and updated_at copies it.
						product.created_at = String.IsNullOrEmpty(product.created_at) ? DateTime.Now.ToString() : product.created_at;
						product.updated_at = product.created_at;
						product.product_id = Product.Create(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, new object[]
						{
							product.type,
							product.set,
							product.sku,
							product
						});
						int.TryParse(product.product_id, out productId);
						Parent.Log.Debug(String.Format("Created product with SKU '{0}'.", product.sku), LogLevelEnum.Task);
						// Stock is set in a separate call. If that call throws, the catch below
						// logs a creation error and the method returns false even though the
						// product already exists on Magento.
						ProcessInventory(product);
					}
					else
					{
						// Validate already rejects this case, so this throw only guards the update
						// call itself.
						if (!product.should_update)
						{
							throw new Exception("should_update is set to false, so the product was not updated in Magento");
						}
						product.updated_at = String.IsNullOrEmpty(product.updated_at) ? DateTime.Now.ToString() : product.updated_at;
						updated = Product.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, new object[]
						{
							productId,
							product
						});
						if (updated)
						{
							Parent.Log.Debug(String.Format("Updated product with SKU '{0}'.", product.sku), LogLevelEnum.Task);
							// Stock is skipped when the update reports failure, and the failure is
							// reported as an error below.
							ProcessInventory(product);
						}
						else
						{
							throw new Exception("Magento reported that the product was not updated");
						}
					}
					// This line is reached only when Create or Update and the inventory call all
					// finished without throwing.
					updated = true;
				}
				catch (Exception e)
				{
					// Any API exception becomes an entry in product.Errors and an error log entry,
					// and the method then returns false rather than throwing.
					LogError(product, e, productExists);
					updated = false;
				}
			}
			else
			{
				updated = false;
			}
			return updated;
		}

		private void ProcessInventory(Product product)
		{
			Inventory inventory = new Inventory();
			inventory.sku = product.sku;
			double qty = 0.0;
			// If qty is "5" and is_in_stock is empty, is_in_stock becomes "1"; a qty of "0" or
			// "-2" gives "0". An explicit is_in_stock is always kept. An empty or unparsable qty
			// leaves qty unset and copies is_in_stock as given.
			if (!String.IsNullOrEmpty(product.qty) && double.TryParse(product.qty, out qty))
			{
				inventory.qty = product.qty;
				inventory.is_in_stock = !String.IsNullOrEmpty(product.is_in_stock) ? product.is_in_stock : qty > 0.0 ? "1" : "0";
			}
			else
			{
				inventory.is_in_stock = product.is_in_stock;
			}
			inventory.Fields = product.Fields;
			// The update is keyed by SKU, so the product id is not needed here.
			Inventory.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, new object[]
			{
				inventory.sku,
				inventory
			});
		}

		private bool Validate(Product product, bool exists)
		{
			// Every check runs even after one fails, so all problems with a record are added to
			// its Errors in a single pass.
			bool allValid = true;
			if (exists && !product.should_update)
			{
				LogError(product, "should_update is set to false, so the product was not updated in Magento", exists);
				allValid = false;
			}
			if (!exists && !product.should_create)
			{
				LogError(product, "should_create is set to false, so the product was not created in Magento", exists);
				allValid = false;
			}
			// type and set are required only when creating, so updates may leave them empty. set
			// is also checked as an integer further down.
			if (!ValidateRequiredField(product, product.type, "type", exists))
				allValid = false;
			if (!ValidateRequiredField(product, product.set, "set", exists))
				allValid = false;
			// The numeric checks accept empty values. "12.5" passes as a double but would fail
			// ValidateInt, and parsing follows the current culture's number format.
			if (!ValidateDouble(product, product.weight, "weight", exists))
				allValid = false;
			if (!ValidateDouble(product, product.price, "price", exists))
				allValid = false;
			if (!ValidateDouble(product, product.qty, "qty", exists))
				allValid = false;
			if (!ValidateInt(product, product.tax_class_id, "tax_class_id", exists))
				allValid = false;
			if (!ValidateInt(product, product.set, "set", exists))
				allValid = false;
			if (!ValidateInt(product, product.status, "status", exists))
				allValid = false;
			if (!ValidateInt(product, product.visibility, "visibility", exists))
				allValid = false;
			if (!ValidateInt(product, product.is_in_stock, "is_in_stock", exists))
				allValid = false;
			return allValid;
		}

		private bool ValidateRequiredField(Product product, string value, string fieldName, bool exists)
		{
			// Both null and an empty string count as missing, but only when the product is being
			// created.
			if (String.IsNullOrEmpty(value) && !exists)
			{
				LogError(product, String.Format("{0} is a required field when creating a new product on Magento", fieldName), exists);
				return false;
			}
			return true;
		}

		private bool ValidateDouble(Product product, string value, string fieldName, bool exists)
		{
			double doubleValue;
			if (!String.IsNullOrEmpty(value) && !double.TryParse(value, out doubleValue))
			{
				LogError(product, String.Format("The value provided for {0} is not a valid number", fieldName), exists);
				return false;
			}
			return true;
		}

		private bool ValidateInt(Product product, string value, string fieldName, bool exists)
		{
			int intValue;
			if (!String.IsNullOrEmpty(value) && !int.TryParse(value, out intValue))
			{
				LogError(product, String.Format("The value provided for {0} is not a valid integer", fieldName), exists);
				return false;
			}
			return true;
		}

		private void LogError(Product product, Exception ex, bool exists)
		{
			// For example, creating SKU 'ABC-1' logs "Error whilst creating Product with SKU
			// 'ABC-1' - " followed by the exception message. The original exception is kept as the
			// inner exception in the log.
			string message = String.Format("Error whilst {0} Product with SKU '{1}' - {2}", exists ? "updating" : "creating", product.sku, ex.Message);
			product.Errors.Add(new Error("Import Error", message));
			Parent.Log.Error(new Exception(message, ex));
		}

		private void LogError(Product product, string error, bool exists)
		{
			// The message has the same shape as the exception overload but is logged as plain
			// text.
			string message = String.Format("Error whilst {0} Product with SKU '{1}' - {2}", exists ? "updating" : "creating", product.sku, error);
			product.Errors.Add(new Error("Import Error", message));
			Parent.Log.Error(message);
		}

		private string[] GetCategories(Product product, out bool categoriesProvided)
		{
			List<string> categoryIds = new List<string>();
			categoriesProvided = false;
			// Every field with the configured name is processed, and ids from all of them are
			// collected into one array.
			foreach (Field productField in product.Fields.Where(productField => productField.Name == CategoryLookupSetting.CategoryFieldName))
			{
				categoriesProvided = true;
				// Each path starts from the root of the cached tree, and its first segment is
				// matched only against the root's children.
				CategoryTree currentTree = _cachedCategoryTree;
				// With separator "/", the value "Clothing/Shirts/Formal" walks Clothing, then
				// Shirts, then looks up Formal's id. Segments are trimmed, empty ones such as
				// those from "Clothing//Shirts" are dropped, and a null value yields no segments.
				string[] categoryPaths = productField.Value != null ? productField.Value.Split
					(new string[] { CategoryLookupSetting.CategoryFieldSeparator }, StringSplitOptions.RemoveEmptyEntries) :
					new string[0];
				bool newCategoryNeeded = false;
				for (int i = 0; i < categoryPaths.Length; i++)
				{
					string path = categoryPaths[i].Trim();
					if (!newCategoryNeeded)
					{
						//Loop through path and lookup/create categories as appropriate
						bool path_exists = false;
						// Only the last segment contributes an id; earlier segments just move
						// currentTree one level down.
						if (i == categoryPaths.Length - 1)
						{
							//End of the path, find the category with this name
							int? existingCategoryId = GetCategoryIdWithName(path, currentTree, CategoryLookupSetting.CaseSensitive);
							if (existingCategoryId != null)
							{
								categoryIds.Add(existingCategoryId.ToString());
								path_exists = true;
								break;
							}
						}
						else
						{
							//Not the end of the path, find the category with this name
							CategoryTree existingCategory = GetCategoryTreeWithName(path, currentTree, CategoryLookupSetting.CaseSensitive);
							if (existingCategory != null)
							{
								currentTree = existingCategory;
								path_exists = true;
							}
						}
						// Once a segment is missing and creation is allowed, newCategoryNeeded
						// stays true. That segment and every later one are then created, each
						// under the one created before it. For example, if Shirts is missing,
						// Shirts is created under Clothing, Formal is created under the new
						// Shirts, and Formal's id is returned.
						if (!path_exists && CategoryLookupSetting.CategoryCreateSetting.Enabled)
						{
							newCategoryNeeded = true;
						}
						else if (!path_exists)
						{
							// Without creation enabled, the rest of this path is abandoned with a
							// warning and no id is added for it.
							Parent.Log.Warning(String.Format("Could not find a category on Magento with name '{0}' " +
								"in category path '{1}' and the option to create categories is " +
								"not enabled.", path, productField.Value));
							break;
						}
					}
					if (newCategoryNeeded)
					{
						currentTree = CreateCategory(path, ref currentTree);
						// A failed creation returns null, so no id is added for this path.
						if (i == categoryPaths.Length - 1 && currentTree != null)
						{
							categoryIds.Add(currentTree.category_id);
						}
					}
				}
			}
			return categoryIds.ToArray();
		}

		/// <summary>
		/// Searches direct children only and returns the first whose name matches and whose
		/// category_id parses as an integer, or null if none does. Case-insensitive matching
		/// follows the current culture.
		/// </summary>
		private int? GetCategoryIdWithName(string categoryName, CategoryTree categoryTree, bool caseSensitive)
		{
			int? retVal = null;
			foreach (CategoryTree childCategory in categoryTree.children)
			{
				int categoryId;
				if (childCategory.name.Equals(categoryName, caseSensitive ? StringComparison.Ordinal :
					StringComparison.CurrentCultureIgnoreCase) && int.TryParse(childCategory.category_id,
					out categoryId))
				{
					retVal = categoryId;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Uses the same first-match rule as GetCategoryIdWithName but returns the child node
		/// itself and does not require a numeric id.
		/// </summary>
		private CategoryTree GetCategoryTreeWithName(string categoryName, CategoryTree categoryTree, bool caseSensitive)
		{
			CategoryTree retVal = null;
			foreach (CategoryTree childCategory in categoryTree.children)
			{
				if (childCategory.name.Equals(categoryName, caseSensitive ? StringComparison.Ordinal :
					StringComparison.CurrentCultureIgnoreCase))
				{
					retVal = childCategory;
					break;
				}
			}
			return retVal;
		}

		private CategoryTree CreateCategory(string categoryName, ref CategoryTree categoryTree)
		{
			CategoryTree createdCategory = null;
			// The boolean settings are sent as "1" or "0".
			Category category = new Category()
			{
				name = categoryName,
				is_active = CategoryLookupSetting.CategoryCreateSetting.NewCategoryIsActive ? "1" : "0",
				include_in_menu = CategoryLookupSetting.CategoryCreateSetting.NewCategoryIncludeInMenu ? "1" : "0",
				available_sort_by = CategoryLookupSetting.CategoryCreateSetting.NewCategoryAvailableSortBy.ToArray(),
				default_sort_by = CategoryLookupSetting.CategoryCreateSetting.NewCategoryDefaultSortBy
			};
			string message = String.Format("create category with name '{0}' under category " +
				"with id {1} and name '{2}'", categoryName, categoryTree.category_id,
				categoryTree.name);
			Parent.Log.Debug(String.Format("Attempting to automatically {0}", message), LogLevelEnum.Task);
			try
			{
				// Create returns the new id, which is then used to fetch the new category's own
				// subtree so it can be inserted into the cache.
				string newCategoryId = Category.Create(Site.Url, Site.KeepAlive, Site.HttpAuthUser,
					Site.HttpAuthPassword, Site.SessionId, categoryTree.category_id, category);
				createdCategory = Category.Tree(Site.Url, Site.KeepAlive, Site.HttpAuthUser,
					Site.HttpAuthPassword, Site.SessionId, newCategoryId);
			}
			catch (Exception ex)
			{
				// On failure, the error is logged and null is returned, and the product import
				// continues without this category.
				Parent.Log.Error(new Exception(String.Format("An error occurred while attempting " +
					"to automatically {0}", message), ex));
			}
			if (createdCategory != null)
			{
				//Add the newly created category to the category tree so that it is
				//available for any future included products 
				List<CategoryTree> temp = new List<CategoryTree>(categoryTree.children);
				temp.Add(createdCategory);
				categoryTree.children = temp.ToArray();
				temp.Clear();
				temp = null;
			}
			return createdCategory;
		}
	}
}
