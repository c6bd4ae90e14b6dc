using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Error = Quaberia.Ecommerce.MagentoV2.Objects.Error;
using RestSharp;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    /// <summary>
    /// Upserts products, first resolving option labels to option IDs and, after upload, linking
    /// each product to categories resolved or created from a path in a custom attribute.
    /// </summary>
    [Task("Import Products", "Workflow")]
    [HelpLink("magento-v2/import-products.html")]
    public class UploadProducts : BaseMagentoV2UpsertTask<Product>
    {
        /// <summary>
        /// A cached copy of the site's category tree for the duration of the task
        /// </summary>
        private Category _rootCategoryCache;

        /// <summary>
        /// A cached copy of the site's product attributes for the duration of the task
        /// </summary>
        private List<ProductAttribute> _productAttributesCache;

        /// <summary>
        /// A list of option values that failed to be processed, these will be re-accociated back to the
        /// uploaded products as fail options and logged in the fail file, allowing them to fail earlier
        /// in the process without preventing the rest of the option values from being processed
        /// </summary>
        private List<CustomAttribute> _failedOptionAttributes;

        #region Settings

        /// <summary>
        /// Settings related to category lookup and assignment of products to categories
        /// </summary>
        [Category("Import Settings"), DisplayName("Upload Categories"), Description("Settings for providing Magento category information within the uploaded product data and optionally automatically creating any that don't exist.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CategoryLookupSetting CategoryLookupSetting { get; set; }

        #endregion Settings

        /// <summary>
        /// The two file names are where successful and failed records are written.
        /// </summary>
        public UploadProducts()
            : base("magento_import_products_success.xml", "magento_import_products_fail.xml")
        {
            Name = "Import Products";

            // Reprocessing stays allowed, so failed records can be run through the task again.
            PreventReprocessing = false;

            CategoryLookupSetting = new CategoryLookupSetting();

            _productAttributesCache = null;
        }

        /// <summary>
        /// The expected record type name to expect from the source
        /// </summary>
        protected override string RecordTypeName
        {
            get { return "product"; }
        }

        /// <summary>
        /// Initialise the ea connection and any required caches, e.g. a cached copy of the category tree
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // The category tree is fetched once per run. If that fails, only a warning is logged
            // and _rootCategoryCache stays null, which turns off category assignment in
            // PostProcessRecord.
            if (CategoryLookupSetting.Enabled)
            {
                try
                {
                    _rootCategoryCache = GetCategoryTree();
                }
                catch (Exception ex)
                {
                    Parent.Log.Warning(string.Format("An error occurred while retrieving the cached list of categories from Magento, the task will not be able to lookup categories. {0}", ex.Message));
                }
            }

            // Attributes load lazily on the first option lookup, so runs without lookups make no
            // attribute request.
            _productAttributesCache = null;
        }

        #region Per Record Processing

        /// <summary>
        /// Perform any initial data validation on the record in a once off manner that returns false if the validation has failed
        /// This allows invalid data structuctures to be exited by this task rather than messing with the endpoints and validation 
        /// </summary>
        /// <param name="record"></param>
        /// <returns>True if the record is able to be processed by this task, false if the record is invalid and the validity of the 
        /// record can't be fixed by the task</returns>
        protected override bool PreValidateRecord(Product record)
        {
            bool result = true;

            // The record is still scanned for option attributes after this fails, so option
            // failures are collected even for records that will be rejected.
            if (!record.id.HasValue && string.IsNullOrEmpty(record.sku))
            {
                LogError(record, "An id or sku must be provided for the product", "Pre-Validation");
                result = false;
            }

            // This list is rebuilt for every record; PostProcessRecord re-attaches its contents to
            // the record being uploaded, so it must only hold the current record's failures.
            _failedOptionAttributes = new List<CustomAttribute>();

            List<CustomAttribute> customAttributes = null;

            if (record.custom_attributes != null)
            {
                customAttributes = new List<CustomAttribute>(record.custom_attributes);
            }

            if (customAttributes != null)
            {
                for (int iOption = 0; iOption < customAttributes.Count; iOption++)
                {
                    CustomAttribute option = customAttributes[iOption];

                    // An attribute with a null Value is moved to the failed list without lookup
                    // and is never sent to the endpoint.
                    if (option.Value == null)
                    {
                        _failedOptionAttributes.Add(option);
                        // Decrementing the index after RemoveAt makes the next pass land on the
                        // element that shifted into this slot, so no attribute is skipped.
                        customAttributes.RemoveAt(iOption--);
                    }
                    else if (option.LookupOptionLabel.HasValue)
                    {
                        // A successful lookup replaces the label text with option IDs in place,
                        // because the attribute is passed by ref and the list holds the same
                        // instance.
                        if (option.LookupOptionLabel.Value && !ProcessCustomAttributeValue(record, ref option))
                        {
                            _failedOptionAttributes.Add(option);
                            customAttributes.RemoveAt(iOption--);

                            Parent.Log.Warning(string.Format("Failed to process a option custom_attribute on {0}: {1}.", GetFriendlyRecordIdentifier(record), option.errors.FirstOrDefault().description));
                        }
                    }
                }

                //allocate to array
                record.custom_attributes = customAttributes.ToArray();

                //clear up
                customAttributes.Clear();
                customAttributes = null;
            }

            return result;
        }

        /// <summary>
        /// Returns false only when the attribute as a whole can't be used. Single labels that can't
        /// be found or created are recorded as errors, yet the method still returns true with the
        /// remaining IDs.
        /// </summary>
        private bool ProcessCustomAttributeValue(Product product, ref CustomAttribute optionValueAttribute)
        {
            //check an attribute code was provided
            if (string.IsNullOrEmpty(optionValueAttribute.attribute_code))
            {
                optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = "You must provide an attribute_code" });
                return false;
            }

            //retrieve a copy of the attribute list if we've not already got one
            if (_productAttributesCache == null)
            {
                // If the attribute list can't be loaded, _productAttributesCache stays null, so
                // every later lookup tries again and fails the same way if the site is still
                // unreachable.
                try
                {
                    _productAttributesCache = GetProductAttributes();
                }
                catch (Exception ex)
                {
                    optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = string.Format("The following error occurred while attempting to retrieve the attribute options from Magento: {0}.", ex.Message) });
                    return false;
                }
            }

            //try and find a copy of the product attribute
            string attributeCode = optionValueAttribute.attribute_code;
            var magentoAttribute = _productAttributesCache.Where(pa => pa.attribute_code == attributeCode).FirstOrDefault();

            //if we found the product attribute
            if (magentoAttribute != null)
            {
                List<string> attributeOptionLabels = new List<string>();
                // A blank or whitespace Value gives no labels. Without a separator the whole value
                // is one label. With a separator, empty pieces are dropped, so "Red,,Blue" with
                // "," gives two labels.
                if (!string.IsNullOrWhiteSpace(optionValueAttribute.Value))
                {
                    if (!string.IsNullOrWhiteSpace(optionValueAttribute.option_label_separator))
                    {
                        attributeOptionLabels.AddRange(optionValueAttribute.Value.Split(new string[] { optionValueAttribute.option_label_separator }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    else
                    {
                        attributeOptionLabels.Add(optionValueAttribute.Value);
                    }
                }

                //check the attribute is a select or multiselect
                if (!magentoAttribute.frontend_input.Equals("multiselect") && !magentoAttribute.frontend_input.Equals("select"))
                {
                    optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = string.Format("The product attribute with code '{0}' was marked as a option value, but the attribute is configured as a type of '{1}' on the Magento site, not a 'select' or 'multiselect' field.", optionValueAttribute.attribute_code, magentoAttribute.frontend_input) });
                    return false;
                }

                //no value
                if (attributeOptionLabels.Count == 0)
                {
                    attributeOptionLabels = null;

                    //blank the value out.
                    optionValueAttribute.Value = "0";
                    optionValueAttribute.actual_value = string.Empty;
                    optionValueAttribute.lookup_option_label = "false";

                    return true;
                }
                //too many values
                else if (attributeOptionLabels.Count > 1 && !magentoAttribute.frontend_input.Equals("multiselect", StringComparison.CurrentCultureIgnoreCase))
                {
                    optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = string.Format("Multiple options were provided for product attribute with code '{0}', but the attribute is configured as a type of '{1}' on the Magento site, not a 'multiselect'.", optionValueAttribute.attribute_code, magentoAttribute.frontend_input) });
                    return false;
                }

                //search all provided labels
                List<string> optionLabels = new List<string>();
                List<string> optionValues = new List<string>();

                // A null flag means case-insensitive matching, using current-culture comparison.
                bool caseSensitive = optionValueAttribute.CaseSensitiveOptionLabelLookup != null && optionValueAttribute.CaseSensitiveOptionLabelLookup.Value;

                foreach (string attributeOptionLabel in attributeOptionLabels)
                {
                    //try and find the option label
                    EavDataAttributeOption attributeOption = FindOption(magentoAttribute.options, attributeOptionLabel, caseSensitive);

                    //we found the option label
                    if (attributeOption != null)
                    {
                        optionValues.Add(attributeOption.value);
                        optionLabels.Add(attributeOption.label);
                    }
                    //attribute doesn't exist and we don't want to create it
                    else if (attributeOption == null && (optionValueAttribute.CreateNewOptionLabel == null || optionValueAttribute.CreateNewOptionLabel != null && !optionValueAttribute.CreateNewOptionLabel.Value))
                    {
                        string warning = string.Format("Failed to find option label '{0}' on product attribute with code '{1}' and the create_option_value wasn't provided or was set to false, the option value will be ignored.", attributeOptionLabel, optionValueAttribute.attribute_code);

                        optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = warning });

                        Parent.Log.Warning(string.Format("Failed to process a option value on {0}: {1}.", GetFriendlyRecordIdentifier(product), warning));
                    }
                    else
                    {
                        //try and create the attribute and update it with the copies from Magento
                        try
                        {
                            // magentoAttribute is a shared instance from the cache, so the
                            // refreshed options list also serves later records.
                            attributeOption = CreateOptionLabel(ref magentoAttribute, attributeOptionLabel, caseSensitive);

                            optionValues.Add(attributeOption.value);
                            optionLabels.Add(attributeOption.label);
                        }
                        catch (Exception ex)
                        {
                            string description = string.Format("Failed to create option label '{0}' on product attribute with code '{1}': {2}.", attributeOptionLabel, optionValueAttribute.attribute_code, ex.Message);

                            optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = description });

                            Parent.Log.Warning(string.Format("Failed to process a option value on {0}: {1}.", GetFriendlyRecordIdentifier(product), description));
                        }
                    }
                }

                //update the Value to a comma separated list of option values
                optionValueAttribute.Value = string.Join(",", optionValues);
                //update the actual_value to a option separated list of option labels
                optionValueAttribute.actual_value = string.Join(optionValueAttribute.option_label_separator, optionLabels);
                // Clearing the lookup flag marks the value as already resolved, which
                // PostProcessRecord uses to find attributes to turn back into labels.
                optionValueAttribute.lookup_option_label = "false";

                return true;
            }

            optionValueAttribute.errors.Add(new Error { name = "Pre-Validation", description = string.Format("Failed to find a product attribute with code '{0}' on the Magento site", optionValueAttribute.attribute_code) });

            return false;
        }

        private EavDataAttributeOption FindOption(EavDataAttributeOption[] options, string optionLabel, bool caseSensitive)
        {
            if (options == null)
            {
                return null;
            }
            // A null option label would throw here.
            return options.Where(ao => (ao.label).Equals(optionLabel, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
        }

        private EavDataAttributeOption CreateOptionLabel(ref ProductAttribute magentoAttribute, string optionLabel, bool caseSensitive)
        {
            #region Add the Option Value

            MagentoRestRequest request = new MagentoRestRequest();
            request.Resource = String.Format("products/attributes/{0}/options", HttpUtility.UrlEncode(magentoAttribute.attribute_code));
            request.Method = Method.Post;

            var optionValue = new EavDataAttributeOption { label = optionLabel };

            request.AddJsonBody(optionValue, "application/json");
            // Magento returns true when the option is added. A false result skips the reload and
            // this method returns null.
            var response = ApiClient.Execute<bool>(request);

            request = null;
            optionValue = null;

            #endregion Add the Option Value

            #region Retrieve the new Option Value

            if (response != null)
            {
                if (response.Data)
                {
                    request = new MagentoRestRequest();
                    request.Resource = String.Format("products/attributes/{0}/options", HttpUtility.UrlEncode(magentoAttribute.attribute_code));

                    // The create call gives no option ID, so all options are reloaded and the new
                    // one is found by label.
                    var attributeOptionsResponse = ApiClient.Execute<List<EavDataAttributeOption>>(request);

                    if (attributeOptionsResponse != null)
                    {
                        if (attributeOptionsResponse.Data != null)
                        {
                            magentoAttribute.options = null;
                            magentoAttribute.options = attributeOptionsResponse.Data.ToArray();

                            optionValue = FindOption(magentoAttribute.options, optionLabel, caseSensitive);
                        }

                        // Errors on the reload are raised before errors on the create call.
                        if (attributeOptionsResponse.ErrorException != null)
                        {
                            throw attributeOptionsResponse.ErrorException;
                        }

                        if (!string.IsNullOrEmpty(attributeOptionsResponse.ErrorMessage))
                        {
                            throw new Exception(attributeOptionsResponse.ErrorMessage);
                        }
                    }
                }

                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    throw new Exception(response.ErrorMessage);
                }
            }

            // Can be null when the label can't be found after reload; the caller then reads .value
            // from null, and the catch records that exception as the create failure.
            return optionValue;

            #endregion Retrieve the new Option Value
        }

        private List<ProductAttribute> GetProductAttributes()
        {
            int totalPages = 1;
            List<ProductAttribute> productAttributes = new List<ProductAttribute>();

            SearchCriteria searchCriteria = new SearchCriteria();
            searchCriteria.current_page = 1;

            while (searchCriteria.current_page <= totalPages)
            {
                MagentoRestRequest request = new MagentoRestRequest();
                request.Resource = "products/attributes";

                request.AddSearchCriteria(searchCriteria);

                var response = ApiClient.Execute<ListResponse<ProductAttribute>>(request);

                if (response != null)
                {
                    if (response.Data != null && response.Data.items != null)
                    {
                        // Integer division plus one. With 45 attributes and a page size of 20 this
                        // gives 3 pages. With exactly 40 it also gives 3, so one extra empty page
                        // is requested.
                        totalPages = response.Data.total_count / searchCriteria.page_size + 1;

                        productAttributes.AddRange(response.Data.items);
                    }

                    if (response.ErrorException != null)
                    {
                        throw response.ErrorException;
                    }

                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        throw new Exception(response.ErrorMessage);
                    }
                }

                request = null;
                response = null;

                // A response with no items leaves totalPages unchanged, so the loop still ends.
                searchCriteria.current_page += 1;
            }

            searchCriteria = null;

            return productAttributes;
        }

        /// <summary>
        /// Perform any processing on a record to update it ready to be uploaded
        /// </summary>
        /// <param name="recordBeforeUpload">An immutable copy of the original record</param>
        /// <param name="record">The mutable copy of the original record that will be uploaded to the endpoint</param>
        protected override void PostProcessRecord(Product recordBeforeUpload, Product record)
        {
            //if lookup categories is enabled and we have a valid category tree cache
            if (CategoryLookupSetting.Enabled && _rootCategoryCache != null)
            {
                bool categoriesProvided;
                // Categories come from the unmodified record, because the attributes on the upload
                // copy may have been changed or removed.
                int[] categoryIds = GetCategories(recordBeforeUpload, out categoriesProvided);

                if (categoryIds != null && categoryIds.Length > 0)
                {
                    //assign the product to all categories found
                    foreach (int categoryId in categoryIds)
                    {
                        try
                        {
                            // Each category link is tried on its own; one failing link logs a
                            // warning and the other categories are still linked.
                            AssignProductToCategory(categoryId, record.sku);
                        }
                        catch (Exception ex)
                        {
                            Parent.Log.Warning(string.Format("An error occurred while assigning the product with sku '{0}' to category with id {1}. {2}", record.sku, categoryId, ex.Message));
                        }
                    }
                }

                // The category path attributes are added back to the uploaded record so the path
                // stays visible in the output.
                var categoryCustomAttributes = recordBeforeUpload.custom_attributes == null ? Enumerable.Empty<CustomAttribute>() : recordBeforeUpload.custom_attributes.Where(productField => productField.attribute_code == (string)CategoryLookupSetting.CategoryFieldName);

                //copy the custom attribute fields back to the uploaded product with the new Value
                record.custom_attributes = record.custom_attributes.Add(categoryCustomAttributes.ToArray());
            }

            //Add the custom_attribute Value Lookups that failed back to the list so they're visible on records failed to be created/updated
            //where they can then be filtered from the processing when running update/create with crashed records enabled
            record.custom_attributes = record.custom_attributes.Add(_failedOptionAttributes.ToArray());

            //update the failed record option labels back to customattribute values
            if (recordBeforeUpload.custom_attributes != null)
            {
                // Picks attributes whose labels were resolved to IDs (lookup flag now false and
                // Value differs from the label text) so the output shows the labels again.
                var lookupOptionValues = recordBeforeUpload.custom_attributes.Where(t => t.LookupOptionLabel != null && t.LookupOptionLabel.Value == false && !string.IsNullOrEmpty(t.Value) && !string.IsNullOrEmpty(t.actual_value) && t.Value != t.actual_value);

                if (lookupOptionValues != null)
                {
                    foreach (var lookupOptionValue in lookupOptionValues)
                    {
                        //this should only every allow for 1 custom attribute to be found
                        var recordCustomAttribute = record.custom_attributes.Where(t => t.attribute_code == lookupOptionValue.attribute_code).FirstOrDefault();

                        if (recordCustomAttribute != null)
                        {
                            // Swaps the fields back: actual_value takes the option IDs and Value
                            // takes the labels again, with the lookup flag set to true, so a
                            // failed record can be rerun and looked up again.
                            recordCustomAttribute.actual_value = recordCustomAttribute.Value;
                            recordCustomAttribute.Value = lookupOptionValue.actual_value;
                            recordCustomAttribute.case_sensitive_option_lookup = lookupOptionValue.case_sensitive_option_lookup;
                            recordCustomAttribute.create_new_option_label = lookupOptionValue.create_new_option_label;
                            recordCustomAttribute.option_label_separator = lookupOptionValue.option_label_separator;
                            recordCustomAttribute.lookup_option_label = "true";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each matching attribute holds one separator-delimited path from the root, such as
        /// "Men/Shoes/Boots". Only the last level's ID is linked, so a product is placed in the
        /// leaf category, not in every ancestor.
        /// </summary>
        private int[] GetCategories(Product product, out bool categoriesProvided)
        {
            List<int> allocatedCategoryIds = new List<int>();
            categoriesProvided = false;

            //get all custom attribute fields for the category attribute, where the attribute_code matches the CategoryFieldName
            var categoryFields = product.custom_attributes == null ? Enumerable.Empty<CustomAttribute>() : product.custom_attributes.Where(productField => productField.attribute_code == (string)CategoryLookupSetting.CategoryFieldName);

            string separator = (string)CategoryLookupSetting.CategoryFieldSeparator;

            //loop all provided category fields and resolve them or provide warnings to the user
            foreach (CustomAttribute field in categoryFields)
            {
                categoriesProvided = true;

                // Every path starts at the cached root, which has rootCategoryId 1.
                Category currentCategory = _rootCategoryCache;

                string[] categories = field.Value != null ? field.Value.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
                bool createCategories = false;

                string catPath = string.Empty;

                //we're going to process each level of the category path keeping track of any categories allocated
                for (int catIndex = 0; catIndex < categories.Length; catIndex++)
                {
                    //the current category name
                    string category = categories[catIndex].Trim();

                    // catPath builds the path so far, for example "Men/Shoes", and is used as the
                    // URL key for created categories.
                    catPath = string.Format("{0}{1}{2}", catPath, catIndex == 0 ? string.Empty : separator, category);

                    if (!createCategories)
                    {
                        bool exists = false;

                        //if it's the last category, lookup the id, otherwise we're going to lookup the whole tree incase we don't have it locally
                        if (catIndex == categories.Length - 1)
                        {
                            // The last level only needs the ID. If several children share the
                            // name, the last match wins.
                            var categoryId = GetCategoryIdWithName(category, currentCategory, CategoryLookupSetting.CaseSensitive);

                            if (categoryId != null)
                            {
                                //add the id to the list to be allocated the product to
                                allocatedCategoryIds.Add(categoryId.Value);
                                exists = true;
                                // Found the leaf, so the path is done.
                                break;
                            }
                        }
                        else
                        {
                            //get the category tree
                            //this will let us check if the next level exists
                            var categoryWithChildTrees = GetCategoryTreeWithName(category, currentCategory, CategoryLookupSetting.CaseSensitive);

                            //we found the category, continue on to the next one on the next loop
                            if (categoryWithChildTrees != null)
                            {
                                //update the local cache of categories
                                currentCategory = categoryWithChildTrees;
                                exists = true;
                            }
                        }

                        //if we didn't find the category and we're not ready to start creating them, check how much further down the tree we should go
                        //if we're not going to create categories
                        if (!exists && CategoryLookupSetting.CategoryCreateSetting.Enabled)
                        {
                            //start creating categories from this part of the path onwards
                            createCategories = true;
                        }
                        else if (!exists)
                        {
                            //skip the rest of this category path
                            Parent.Log.Warning(string.Format("Could not find a category on Magento with name '{0}' in category path '{1}' and the option to create categories is not enabled.", category, field.Value));
                            break;
                        }
                    }

                    if (createCategories)
                    {
                        //create the category passing the new category name, the last found category on the magento site and the path including the new category
                        currentCategory = CreateCategory(category, ref currentCategory, catPath);

                        if (currentCategory == null)
                        {
                            break;
                        }

                        //the final category created, record the category id
                        if (catIndex == categories.Length - 1 && currentCategory != null)
                        {
                            if (currentCategory.id != null)
                            {
                                allocatedCategoryIds.Add(currentCategory.id.Value);
                            }
                        }
                    }
                }
            }

            return allocatedCategoryIds.ToArray();
        }

        private int? GetCategoryIdWithName(string categoryName, Category categoryTree, bool caseSensitive)
        {
            int? catId = null;

            // A category without a child list has no matching child.
            if (categoryTree.children_data == null)
            {
                return catId;
            }

            foreach (var child in categoryTree.children_data)
            {
                if (child.name.Equals(categoryName, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                {
                    catId = child.id.Value;
                }
            }

            return catId;
        }

        private Category GetCategoryTreeWithName(string categoryName, Category categoryTree, bool caseSensitive)
        {
            Category foundTree = null;

            if (categoryTree.children_data == null)
            {
                return foundTree;
            }

            foreach (var child in categoryTree.children_data)
            {
                if (child.name.Equals(categoryName, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                {
                    foundTree = child;
                    break;
                }
            }

            return foundTree;
        }

        /// <summary>
        /// Retrieve the category tree from the Magento store
        /// </summary>
        /// <returns></returns>
        private Category GetCategoryTree()
        {
            SearchCriteria searchCriteria = new SearchCriteria();
            searchCriteria.current_page = 1;

            MagentoRestRequest request = new MagentoRestRequest();

            request.Resource = "categories";

            request.AddSearchCriteria(searchCriteria);

            //ammend the rootCategoryId filter on the end
            request.AddParameter("rootCategoryId", "1", true);

            var response = ApiClient.Execute<Category>(request);

            if (response != null)
            {
                if (response.Data != null)
                {
                    return response.Data;
                }

                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    throw new Exception(response.ErrorMessage);
                }
            }

            return null;
        }

        /// <summary>
        /// Assigns a product to a category on the Magento store
        /// </summary>
        /// <param name="categoryId">The id of the category</param>
        /// <param name="sku">The sku of the product</param>
        private void AssignProductToCategory(int categoryId, string sku)
        {
            MagentoRestRequest request = new MagentoRestRequest();
            request.Resource = string.Format("categories/{0}/products", categoryId.ToString());
            request.Method = Method.Put;

            var categoryLink = new ProductCategoryLink { sku = sku, category_id = categoryId.ToString() };

            request.AddJsonBody(categoryLink, "application/json");

            Parent.Log.Debug(string.Format("Assigning product with sku {0} to category with id {1}", sku, categoryId));

            var response = ApiClient.Execute<bool>(request);

            // The response is not null-checked here as it is in the other calls.
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new Exception(response.ErrorMessage);
            }
        }

        /// <summary>
        /// Creates a Category on the Magento store 
        /// </summary>
        /// <param name="categoryName">The name of the new category</param>
        /// <param name="categoryTree">the current category tree</param>
        /// <param name="urlKey">the URL key that will be applied to the category</param>
        /// <returns></returns>
        private Category CreateCategory(string categoryName, ref Category categoryTree, string urlKey)
        {
            // The URL key comes from the whole path, for example "Men / Shoes" becomes "men /
            // shoes". The path separator and the listed characters become "-", while spaces are
            // left alone.
            Regex rgxSpace = new Regex(@"\s+");
            urlKey = rgxSpace.Replace(urlKey, " ");
            urlKey = urlKey.ToLower();

            Regex rgx = new Regex(@"[\~#%&*{}/:<>?|""-]");

            urlKey = rgx.Replace(urlKey, @"-");

            //create the cat
            Category category = new Category
            {
                name = categoryName.Trim(),
                is_active = CategoryLookupSetting.CategoryCreateSetting.NewCategoryIsActive,
                include_in_menu = CategoryLookupSetting.CategoryCreateSetting.NewCategoryIncludeInMenu,
                available_sort_by = CategoryLookupSetting.CategoryCreateSetting.NewCategoryAvailableSortBy.ToArray(),
                parent_id = categoryTree.id,
            };

            category.custom_attributes = category.custom_attributes.Add(new CustomAttribute() { attribute_code = "url_key", Value = urlKey });

            //message header
            string msg = string.Format("create category with name '{0}' under category with id {1} and name '{2}'", categoryName, categoryTree.id, categoryTree.name);
            Parent.Log.Debug(string.Format("Attempting to automatically {0}", msg));

            try
            {
                MagentoRestRequest request = new MagentoRestRequest();

                request.Resource = "categories";
                request.Method = Method.Post;

                request.AddJsonBody(category, "application/json");
                var response = ApiClient.Execute<Category>(request);

                // On a failed request Data is usually null, so the category is not added to the
                // tree and null is returned.
                category = response.Data;

                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    throw new Exception(response.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                //Continue with the processing as the provided category names may map to other categories
                Parent.Log.Warning(string.Format("An error occurred while attempting to automatically {0}. {1}", msg, ex.Message));
            }

            // Adding the new category to the cached tree lets later records with the same path
            // find it instead of creating it again.
            if (category != null && category.id != null)
            {
                //add the new category to the tree
                categoryTree.children_data = categoryTree.children_data.Add(category);
            }


            return category;
        }

        #endregion Per Record Processing

        #region Save Methods

        /// <summary>
        /// Checks that all required fields are provided so a new item can be created
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected override bool PreValidateCreateRecord(Product record)
        {
            bool valid = true;

            if (string.IsNullOrEmpty(record.name))
            {
                LogError(record, "name must be provided for new product", "Pre-Validation");
                valid = false;
            }

            if (string.IsNullOrEmpty(record.sku))
            {
                LogError(record, "sku must be provided for new product", "Pre-Validation");
                valid = false;
            }

            if (record.price == null)
            {
                LogError(record, "price must be provided for new product", "Pre-Validation");
                valid = false;
            }

            return valid;
        }

        protected override bool? HasId(Product record)
        {
            // Any non-blank sku counts as an identity, since products are found and updated by sku
            // rather than id.
            return !string.IsNullOrWhiteSpace(record.sku);
        }

        protected override string GetFindResource(Product record)
        {
            return "products" + "/" + Uri.EscapeDataString(record.sku);
        }

        protected override string GetSearchResource()
        {
            return "products";
        }

        protected internal override SearchCriteria GetSearchCriteria(Product record)
        {
            Filter filter = new Filter
            {
                Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "sku"),
                Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.sku),

                //we're expecting just one result
                condition_type_enum = ConditionTypeEnum.Equal,
            };

            return new SearchCriteria
            {
                filter_groups =
                {
                     new FilterGroup(){ filters = new List<Filter>(){ filter } }
                },
            };
        }

        protected override string GetUpdateResource(Product record)
        {
            // The null-conditional guards against a null record only.
            return ("products" + "/" + Uri.EscapeDataString(record?.sku));
        }

        protected override string GetCreateResource(Product product)
        {
            return "products";
        }

        protected override Method GetUpdateMethod()
        {
            return Method.Put;
        }

        #endregion Save Methods
    }
}
