/*
 * Imports product records into the v3 catalog products resource. FindMatchingRecord looks up an
 * existing product with the same SKU and returns its id, or null when there is no SKU or no match.
 * PreventReprocessing is off, so the same list can be imported more than once.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Import Products", "Workflow")]
    [HelpLink("bigcommerce-v3/import-products.html")]
    public class ImportProducts : BaseImportTask<Product, ApiResponseV3Object<Product>>
    {
        public ImportProducts()
        {
            Name = "Import Products";
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_products_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_products_fail.xml");
            PreventReprocessing = false; // Since this can update products, it may be a common scenario to want to import a list more than once
        }

        protected override string GetResource()
        {
            return "v3/catalog/products";
        }

        /// <summary>
        /// A record without a SKU returns null without calling the API. A search that returns no
        /// product also yields null, because of the null-conditional access.
        /// </summary>
        protected override int? FindMatchingRecord(Product record)
        {
            if (!string.IsNullOrEmpty(record.sku))
            {
                var parameters = new List<Parameter>
                {
                    new QueryParameter("sku", record.sku)
                };
                var products = SearchRecords<Product, ApiResponseV3Array<Product>>("v3/catalog/products", parameters);
                return products?.id;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Names the record by SKU in messages when it has one, and otherwise uses the base
        /// identifier.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Product record)
        {
            if (!string.IsNullOrEmpty(record.sku))
            {
                return "product with SKU " + record.sku;
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
