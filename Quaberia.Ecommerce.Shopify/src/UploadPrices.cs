using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    /// <summary>
    /// Updates variant prices by SKU through truth records mapping SKU to variant and variant to
    /// product.
    /// </summary>
    [Serializable]
    [TaskAttribute("Import Prices", "Workflow")]
    [HelpLink("shopify/import-price-updates.html")]
    public class UploadPrices : BaseUploadTask<Product>
    {
        [Category("Import Settings"), DisplayName("Lookup Inventory Id's From")]
        [Description("The truth table will be updated with any products created or modified since this time. This setting will automatically update each time the task runs.")]
        public DateTime UpdateTruthFrom { get; set; }

        public UploadPrices() : base("product_prices")
        {
            Name = "Import Prices";
            UpdateTruthFrom = new DateTime(2000, 1, 1);
        }

        /// <summary>
        /// Pages through products changed since UpdateTruthFrom, storing SKU to variant and variant
        /// to product mappings, and moves the date one second past the newest update.
        /// </summary>
        protected override void Initialise()
        {
            //Hold the page info for calling the next page of the products endpoint
            var pageInfo = (string)null;
            //Do we have more records to download to find variant id's
            var getData = true;
            //Store the latest modified date of all the products we will retrieve
            var latestUpdate = UpdateTruthFrom.ToUniversalTime();
            var minimumDate = new DateTime(2000, 1, 1);
            ProductListResponse products = null;

            // Clamps the stored date up to the minimum, as in the inventory import.
            if (UpdateTruthFrom <= minimumDate)
            {
                UpdateTruthFrom = minimumDate;
            }

            var fields = new List<string>() { "id", "variants", "updated_at" };

            while (getData)
            {
                if (pageInfo == null)
                {
                    products = Client.Products.GetProducts(limit: Consts.Api.ResultsPerPage, updatedAtMin: UpdateTruthFrom.ToUniversalTime(), fields: fields);
                }
                else
                {
                    products = PaginationHelper.GetNextPage<Product, ProductListResponse>(Client, pageInfo);
                }
                pageInfo = Client.LastLinkHeader?.Next;
                getData = pageInfo != null;

                foreach (var product in products.Products)
                {
                    foreach (var variant in product.Variants)
                    {
                        // The SKU maps to the variant id; the variant id then maps to its product
                        // id.
                        TruthHelper.HandleTruth(Parent.Id, new Variant(), variant.Id?.ToString(), variant.Sku, true);
                        TruthHelper.HandleTruth(Parent.Id, new Product(), product.Id?.ToString(), variant.Id?.ToString(), false);
                    }

                    //If the product has a later updated date, set this as the new modified date
                    if (product.UpdatedAt.HasValue && product.UpdatedAt > latestUpdate)
                    {
                        latestUpdate = product.UpdatedAt.Value.AddSeconds(1);
                    }
                }
            }
            UpdateTruthFrom = latestUpdate.ToLocalTime();
        }

        #region Validate, Filter & Process
        /// <summary>
        /// Determines whether the task should process the input record.
        /// </summary>
        /// <param name="record">The record being inputted into the task.</param>
        /// <returns>Failure - will not allow the task to process the given record, Success - task will attempt to process the record</returns>
        protected override bool PreValidateRecord(Product record)
        {
            // Reports both missing SKU and missing price before rejecting; a null record passes.
            var valid = true;
            if (record != null)
            {
                if (String.IsNullOrEmpty(record.Sku))
                {
                    LogError(record, "A SKU must be provided when uploading product prices.");
                    valid = false;
                }

                if (!record.Price.HasValue)
                {
                    LogError(record, "A price must be provided when uploading product prices - " + record.Sku + ".");
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Gets the payloads to be posted/put to Shopify.
        /// </summary>
        /// <returns> A enumerator of dynamic payloads</returns> 
        protected override IEnumerable<Product> ProcessRecord(Product product)
        {
            // Each variant sharing the SKU gets its own price update.
            var truthRecords = ((ITruthConnection)Truth).GetTruthRecords(Parent.Id, internalId: null, externalId: product.Sku, typeName: typeof(Variant).FullName, compositeKey: null, purge: null, workflowId: Parent.Id);
            if (truthRecords != null)
            {
                foreach (var truthRecord in truthRecords)
                {
                    // A failed parse leaves zero, which matches no variant and goes to the delete
                    // branch.
                    long.TryParse(truthRecord.InternalId, out long variantId);

                    //Determine the parent product id from the truth
                    var productId = Truth.GetInternalId(product, truthRecord.InternalId, Parent.Id);

                    long.TryParse(productId, out long parentProductId);

                    //Get the product and all variants related to this product
                    var fields = new List<string>() { "id", "variants" };
                    // The whole product is fetched and sent back with only the matching variant's
                    // price changed.
                    var productResponse = Client.Products.GetProduct(parentProductId, fields);
                    var matchingProduct = productResponse.Product;

                    product.Success = false;
                    var variant = matchingProduct.Variants.Where(v => v.Id == variantId).FirstOrDefault();
                    if (variant != null)
                    {
                        variant.Price = product.Price;
                        var postResponse = Client.Products.UpdateProduct(parentProductId, matchingProduct);
                        //Shopify's product endpoint results in all other variants being set to null. The post object should only contain the variant
                        //that is being updated. Also the sku of the variant seems to be wrong here, could potentially use this to update the truth
                        var variants = postResponse.Product.Variants.ToList();
                        // Only the updated variant is kept in the result, and its id becomes the
                        // returned product's id so the result is keyed by variant.
                        variants.RemoveAll(x => x.Id != variantId);
                        postResponse.Product.Variants = variants.ToArray();
                        if (postResponse != null)
                        {
                            postResponse.Product.Id = postResponse.Product.Variants[0].Id;
                            postResponse.Product.Success = true;
                        }
                        yield return postResponse.Product;
                    }
                    else
                    {
                        // A stale variant mapping is removed so the next Initialise can rebuild
                        // it.
                        LogError(product, $"The variant id '{truthRecord.InternalId}' could not be found in Shopify. The truth record will be removed for this sku '{truthRecord.ExternalId}'.");
                        Truth.DeleteWithInternalAndExternalId(truthRecord.InternalId, truthRecord.ExternalId, Parent.Id);
                        product.Success = false;
                        yield return product;
                    }
                }
            }
            else
            {
                LogError(product, $"No product with sku '{product.Sku}' was found in Shopify");
                product.Success = false;
                yield return product;
            }
        }
        #endregion

        protected override string GetFriendlyRecordIdentifier(Product record)
        {
            if (!string.IsNullOrEmpty(record.Sku))
            {
                return $"product with sku '{record.Sku}'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
