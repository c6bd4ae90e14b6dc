using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Objects;
using Attribute = Quaberia.Ecommerce.WooCommerceV3.Objects.Attribute;

namespace Quaberia.Ecommerce.WooCommerceV3.Tasks
{
    /// <summary>
    /// Upsert (Insert/Update) products in WooCommerce using the WooCommerce API V3.
    /// </summary>
    [Task("Import Products", "Workflow")]
    [HelpLink("woocommerce-v3/import-products.html")]
    public class UpsertProducts : WooCommerceV3BaseUpload<Product>
    {
        public UpsertProducts()
            : base("woo_commerce_import_products_success.xml", "woo_commerce_import_products_fail.xml")
        {
            Name = "Import Products";

            // Turns off the base class's external_id check for products, so every row in the input
            // file reaches matching and upload even if the same external_id was imported before.
            PreventReprocessing = false;
        }

        /// <summary>
        /// Gets the WooCommerce API resource for this task.
        /// </summary>
        /// <returns>The resource for products.</returns>
        protected override string GetResource()
        {
            return "products";
        }


        /// <summary>
        /// Get the products matching the given input.
        /// If the product has an id then no matching products are necessary to find.
        /// If the product doesn't have an id then the correct id is determined by searching the API for records with a matching SKU.
        /// </summary>
        /// <param name="product">The product to find matches for.</param>
        /// <returns>The matching product. Null if no matches were found.</returns>
        protected override Product[] GetMatchingRecords(Product product)
        {
            Product[] matchingProducts = null;

            // A product that already carries an id needs no lookup; UploadRecord will PUT directly
            // to that id.
            if (!product.id.HasValue)
            {
                try
                {
                    // Try to find the product based on SKU.
                    List<RestSharp.Parameter> parameters = new List<RestSharp.Parameter>
                    {
                        new RestSharp.QueryParameter("sku", product.sku)
                    };
                    // The sku query parameter is not relied on alone: results are filtered again
                    // for an exact sku match and a present id, so loose or partial matches from
                    // the API are dropped.
                    IEnumerable<Product> results = Client.Get<List<Product>>("wc/v3", GetResource(), parameters)
                                                            .Where(p => p.sku == product.sku && p.id.HasValue);

                    // Several products can share a sku, so every match is returned and the base
                    // class uploads the record once against each of them.
                    if (results.Count() > 0)
                    {
                        matchingProducts = results.ToArray();
                    }
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("An error occurred when trying to determine the id of the product with sku {0}", product.sku), ex);
                }
            }

            // A name is only required when this call creates a product: no id was given and no sku
            // match was found. Updates may leave the name empty.
            if (string.IsNullOrEmpty(product.name))
            {
                if (!product.id.HasValue)
                {
                    if (matchingProducts == null || matchingProducts.Length == 0)
                    {
                        throw new Exception(string.Format("The product with sku {0} is a new product but no name was provided. Name is required for new products", product.sku));
                    }
                }
            }

            return matchingProducts;
        }



        /// <summary>
        /// Pre validates a record to ensure it will be valid for upload into WooCommerce.
        /// Ensures that either an ID or a SKU is provided.
        /// </summary>
        /// <param name="record">The product to validate.</param>
        /// <returns>True if the record is valid and can be uploaded, otherwise false.</returns>
        protected override bool PreValidateRecord(Product record)
        {
            // Every check runs even after one fails, so the record's errors list collects all
            // problems before it goes to the fail file.
            bool isValid = true;

            // We need either an ID or a SKU to identify the product
            if (string.IsNullOrEmpty(record.sku)
                && !record.id.HasValue)
            {
                LogError(record, "No sku or id was provided for the product. You must provide an id or a sku", "Error");
                isValid = false;
            }

            // Attributes must have a name, they can optionally have options and/or variations.
            if (record.attributes != null)
            {
                foreach (Attribute attribute in record.attributes)
                {
                    if (string.IsNullOrEmpty(attribute.name))
                    {
                        LogError(record, "Product attributes must have a name.", "Pre Validation");
                        isValid = false;
                    }
                }
            }

            // Validate the regular_price field, any value provided must be a valid decimal.
            if (record.regular_price != null)
            {
                decimal temp;
                // decimal.TryParse uses the current culture, so whether a value such as "1,50"
                // counts as valid depends on the machine's regional settings.
                if (!decimal.TryParse(record.regular_price, out temp))
                {
                    LogError(record, string.Format("The value '{0}' for regular_price is not a valid number", record.regular_price), "Pre Validation");
                    isValid = false;
                }
            }

            return isValid;
        }


        /// <summary>
        /// Upload a record into WooCommerce.
        /// </summary>
        /// <param name="record">The product to upload.</param>
        /// <param name="matchingRecord">Any exisitng product records which match the product to be uploaded.
        /// If the product has an ID this should not be provided because we know the ID it needs to be inserted at.
        /// If it doesn't have an ID this should contain any records whose SKU matches the product being uploaded,
        /// because we know the product to be uploaded needs to be mapped to the one returned from WooCommerce.</param>
        /// <param name="resource">The API resource where this record type can be found in WooCommerce.</param>
        /// <returns>The newly uploaded record.</returns>
        protected override Product UploadRecord(Product record, Product matchingRecord, string resource)
        {
            // A record is treated as a variation if either it or its matched product says so,
            // because a sku match can resolve to an existing variation even when the input row
            // leaves type empty.
            if ((matchingRecord != null && matchingRecord.type == "variation") || record.type == "variation")
            {
                // The matched record's parent_id is preferred; the input's parent_id is only used
                // when there is no match or the match has none.
                int? parentId = matchingRecord?.parent_id ?? record.parent_id;

                if (parentId != null)
                {
                    // Variant products must be uploaded as variation objects against their parent ID
                    // Their parent ID must be retrieved from the matched record, or set in the parent_id field of the record
                    return new Product(UploadRecord<Variation>(new Variation(record), $"products/{parentId}/variations"));
                }

                throw new Exception("The parent product ID for this variant product could not be determined, please specify it in the input file using parent_id.");
            }

            // Parent products and simple products take the normal products endpoint; variations
            // are only sent after this succeeds, because they need the parent's id.
            Product uploadedProduct = base.UploadRecord(record, matchingRecord, resource);

            // Upload variations if we are creating a variable product
            if (record.product_variations != null
                && record.product_variations.Length > 0)
            {
                // The type is checked on the product WooCommerce returned, not on the input, so an
                // update to an existing variable product passes even if the input omits the type.
                if (uploadedProduct.type != "variable")
                {
                    throw new Exception("Unable to upload variants for this product because it isn't a variable product.");
                }

                // Target a fixed-sized array. Any pre-existing product_variations are ignored in order to prevent size inconsistency between
                // child variants here and the ones uploaded previously
                uploadedProduct.product_variations = new Variation[record.product_variations.Length];

                // Get any existing variations so we can find a matching variation for this product and get the id
                string variationResource = $"products/{uploadedProduct.id}/variations";
                // One fetch of the existing variations serves the whole loop. Any variation
                // without an id is matched by sku against this list, and one with no match is
                // created through POST.
                List<Variation> existingVariations = Client.Get<List<Variation>>("wc/v3", variationResource);

                for (int i = 0; i < record.product_variations.Length; i++)
                {
                    Variation variation = record.product_variations[i];

                    // Perform a find and replace on the variation id to match up the variations.
                    if (variation.id == null)
                    {
                        // Assigning the id changes the input's variation object too, so the
                        // success output and any later pass over the same record see the resolved
                        // id.
                        variation.id = existingVariations.FirstOrDefault(v => v.sku == variation.sku)?.id;
                    }

                    // Index i is kept so each uploaded variation lands in the same slot as its
                    // input. If one fails, the exception ends the loop and the whole product is
                    // logged as failed.
                    uploadedProduct.product_variations[i] = UploadRecord(variation, variationResource);
                }
            }

            return uploadedProduct;
        }
    }
}
