/*
 * Updates stock levels on the v3 catalog for products and variants, sending a PUT for each record
 * through Client directly rather than through the base import. A record counts as a variant when
 * it has a parent_id or a parent_sku, and otherwise as a product. Missing ids are resolved from
 * SKUs, and these lookups are cached for the life of the task instance in two dictionaries, so
 * repeated SKUs and sibling variants do not repeat API calls. PreValidateRecord runs first and
 * guarantees a SKU or id and at least one inventory level. It is this guarantee that lets
 * ProcessRecord resolve ids without checking for an empty SKU.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.OptionProviders;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Update Inventory", "Workflow")]
    [HelpLink("bigcommerce-v3/import-inventory-updates.html")]
    public class UpdateInventory : BaseImportTask<Inventory, ApiResponseV3Object<Inventory>>
    {
        #region Attributes
        /// <summary>
        /// Maps a product SKU to its product id. Only lookups that succeed are stored, so an
        /// unknown SKU is searched again every time it appears.
        /// </summary>
        private readonly Dictionary<string, int> _productIdCache;

        /// <summary>
        /// Maps a product id to the SKU and variant id of each of its variants, filled by one
        /// variants request per product.
        /// </summary>
        private readonly Dictionary<int, List<Tuple<string, int?>>> _variantIdCache;
        #endregion

        public UpdateInventory()
        {
            Name = "Update Inventory";
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_update_inventory_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_update_inventory_fail.xml");
            PreventReprocessing = false; // Since this can update products, it may be a common scenario to want to import a list more than once
            _productIdCache = new Dictionary<string, int>();
            _variantIdCache = new Dictionary<int, List<Tuple<string, int?>>>();
        }

        protected override string GetResource()
        {
            return "v3/catalog/products";
        }

        /// <summary>
        /// A record needs a SKU or an id to find its target, and at least one inventory level to
        /// send. Inventory tracking alone is not enough to pass this check.
        /// </summary>
        protected override bool PreValidateRecord(Inventory record)
        {
            if (string.IsNullOrEmpty(record.sku) && !record.id.HasValue)
            {
                LogError(record, "A sku or id must be provided.");
                return false;
            }

            if (!record.inventory_level.HasValue && !record.inventory_warning_level.HasValue)
            {
                LogError(record, "An inventory_level or inventory_warning_level must be provided");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both branches return true after the PUT, so a record counts as imported unless a lookup
        /// or request throws. For example, parent_sku "SHIRT" and sku "SHIRT-RED" might resolve to
        /// product 12 and variant 40, and the levels are then sent to
        /// v3/catalog/products/12/variants/40.
        /// </summary>
        protected override bool ProcessRecord(ref Inventory record)
        {
            if (IsVariant(record))
            {
                if (!record.parent_id.HasValue)
                {
                    // A variant without a parent_id must have a non-empty parent_sku, because
                    // IsVariant returned true.
                    record.parent_id = GetProductId(record.parent_sku);
                }

                if (!record.id.HasValue)
                {
                    // PreValidateRecord ensures that a record without an id has a SKU to look up
                    // here.
                    record.id = GetVariantId(record.parent_id.Value, record.sku);
                }

                if (!string.IsNullOrEmpty(record.inventory_tracking))
                {
                    var productUpdate = new Product
                    {
                        inventory_tracking = record.inventory_tracking
                    };
                    // The variant object sent below has no tracking field, so tracking mode is set
                    // on the parent product, and only when the record provides it.
                    Client.Put<Product, ApiResponseV3Object<Product>>("v3/catalog/products" + "/" + record.parent_id, productUpdate);
                }

                var variantObject = new Variant()
                {
                   inventory_level = record.inventory_level,
                   inventory_warning_level = record.inventory_warning_level,

                };
                var resource = $"v3/catalog/products/{record.parent_id}/variants";
                Client.Put<Variant, ApiResponseV3Object<Variant>>(resource + "/" + record.id, variantObject);
                return true;
            }
            else
            {
                // A product record without an id has a SKU, as PreValidateRecord guarantees.
                if (!record.id.HasValue)
                {
                    record.id = GetProductId(record.sku);
                }
                var productObject = new Product()
                {
                    inventory_level = record.inventory_level,
                    inventory_warning_level = record.inventory_warning_level,
                    inventory_tracking = record.inventory_tracking
                   

                };

                Client.Put<Product, ApiResponseV3Object<Product>>("v3/catalog/products" + "/" + record.id, productObject);
                return true;
            }
        }

        /// <summary>
        /// Checks the cache first. On a cache miss it searches by SKU, stores the id, and returns
        /// it. When no product with an id comes back it throws, and nothing is cached.
        /// </summary>
        private int GetProductId(string sku)
        {
            if (_productIdCache.ContainsKey(sku))
            {
                return _productIdCache[sku];
            }
            else
            {
                var parameters = new List<Parameter>
                {
                    new QueryParameter("sku", sku)
                };
                var products = SearchRecords<Product, ApiResponseV3Array<Product>>("v3/catalog/products", parameters);
                if (products?.id != null)
                {
                    _productIdCache[sku] = products.id.Value;
                    return products.id.Value;
                }
                else
                {
                    throw new Exception("No product was found with the SKU '" + sku + "'");
                }
            }
        }

        /// <summary>
        /// The first call for a product fetches its variant list with no query parameters and
        /// caches every SKU and id pair it contains. Later calls for that product only search the
        /// cached list, using an exact and case-sensitive SKU comparison. When no variant matches,
        /// or the matching variant has no id, it throws, but the cached list is kept.
        /// </summary>
        public int GetVariantId(int productId, string sku)
        {
            if (!_variantIdCache.ContainsKey(productId))
            {

                var products = Client.Get<ApiResponseV3Array<Variant>>($"v3/catalog/products/{productId}/variants", null);
                var productRecords = products.GetRecords();
                _variantIdCache[productId] = productRecords.Select(v => new Tuple<string, int?>(v.sku, v.id)).ToList();
            }
            var variant = _variantIdCache[productId].FirstOrDefault(t => t.Item1 == sku);
            if (variant != null && variant.Item2 != null)
            {
                return variant.Item2.Value;
            }
            throw new Exception($"No variant was found with the SKU '{sku}' on the product with ID {productId}");
        }

        /// <summary>
        /// A parent_id or a non-empty parent_sku is enough to treat the record as a variant.
        /// </summary>
        private bool IsVariant(Inventory record)
        {
            return record.parent_id.HasValue || !string.IsNullOrEmpty(record.parent_sku);
        }

        /// <summary>
        /// Labels the record as a variant or a product, using its SKU first and its id second. When
        /// it has neither, the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Inventory record)
        {
            if (IsVariant(record))
            {
                if (!string.IsNullOrEmpty(record.sku))
                {
                    return "variant with SKU " + record.sku;
                }
                else if (record.id.HasValue)
                {
                    return string.Format("variant with ID {0}", record.id);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(record.sku))
                {
                    return "product with SKU " + record.sku;
                }
                else if (record.id.HasValue)
                {
                    return string.Format("product with ID {0}", record.id);
                }
            }
            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
