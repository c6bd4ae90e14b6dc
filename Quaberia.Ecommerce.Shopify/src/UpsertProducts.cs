/*
 * Uploads products to Shopify: a record with an Id updates that product, and a record without one
 * creates a new product. Metafields are then written against the product id Shopify returns, and
 * each input variant's metafields are written against the returned variant with the same sku.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Core.Attributes;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Import Products", "Workflow")]
    public class UpsertProducts : BaseUploadTask<Product>
    {
        public UpsertProducts() : base("products")
        {
            Name = "Import Products";
            PreventReprocessing = false;
        }

        protected override IEnumerable<Product> ProcessRecord(Product record)
        {
            Product response;

            if (record.Id != null)
            {
                response = Client.Products.UpdateProduct(record.Id.Value, record).Product;
            }
            else
            {
                response = Client.Products.CreateProduct(record).Product;
            }

            response.Success = true;
            // The id comes from the response, so metafields can also be attached to a product
            // created just now.
            response.MetaFields = SetMetaFields("products", response.Id, record.MetaFields, record);
            //Setting metafields on variants, we have to match these with already existing variants
            if(record.Variants != null && record.Variants.Length > 0)
            {
                foreach(var variant in record.Variants)
                {
                    // If no returned variant has a matching sku, a null id is passed on. The
                    // result is stored on the input variant, not on the response.
                    var existingVariantId = response.Variants?.FirstOrDefault(v => v.Sku == variant.Sku)?.Id;
                    variant.MetaFields = SetMetaFields("variants", existingVariantId, variant.MetaFields, record);
                }
            }

            //We return a collection of records (because we can theoretically return multiple child records).
            return new List<Product>{ response };
        }
    }
}
