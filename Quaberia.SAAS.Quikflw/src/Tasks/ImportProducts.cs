/*
 * Imports products from XML under a "Products" root, building on the import base. Initialise
 * creates the tax and account code lookup helpers and caches the price lists. Preprocess turns tax
 * and account code names given in Value into Ids. PrevalidateRecord then checks the product code
 * and each price's price list, break point and price. Every problem is recorded on the product or
 * price rather than stopping at the first. ProcessRecord upserts by product code: it looks up an
 * existing product and updates it with PUT when found, otherwise it creates one with POST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Quikflw.Objects;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.Quikflw.Helpers;
using RestSharp;

namespace Quaberia.SAAS.Quikflw.Tasks
{
    [Task("Import Products", "Workflow")]
    public class ImportProducts : QuikflwImportBase<Product>
    {
        List<TaxCode> CachedTaxCodes { get; set; }
        List<AccountCode> CachedAccountCodes { get; set; }
        List<PriceList> CachedPriceLists { get; set; }

        /// <summary>
        /// Created in Initialise; the helpers resolve code names to API ids.
        /// </summary>
        TaxCodeLookupHelper taxCodeLookupHelper;
        AccountCodeLookupHelper accountCodeLookupHelper;

        public ImportProducts()
            : base("Products", "zigaflow_import_products_success.xml", "zigaflow_import_products_fail.xml")
        {
            this.Name = "Import Products";
        }

        protected override void Initialise()
        {
            taxCodeLookupHelper = new TaxCodeLookupHelper(this.Client);
            accountCodeLookupHelper = new AccountCodeLookupHelper(this.Client);

            // Price lists are fetched once per run and matched by name for every price of every
            // product.
            CachedPriceLists = Client.Products.GetListOfPriceLists().Data;
        }

        /// <summary>
        /// Only codes that carry a non-empty Value are resolved; a code supplied with only an Id is
        /// left unchanged.
        /// </summary>
        protected override Product Preprocess(Product product)
        {
            if(!string.IsNullOrEmpty(product?.SalesTaxCode?.Value))
            {
                product.SalesTaxCode.Id = taxCodeLookupHelper.GetId(product.SalesTaxCode.Value);
            }

            if (!string.IsNullOrEmpty(product?.PurchasesTaxCode?.Value))
            {
                product.PurchasesTaxCode.Id = taxCodeLookupHelper.GetId(product.PurchasesTaxCode.Value);
            }

            if (!string.IsNullOrEmpty(product?.SalesAccountCode?.Value))
            {
                product.SalesAccountCode.Id = accountCodeLookupHelper.GetId(product.SalesAccountCode.Value);
            }

            if (!string.IsNullOrEmpty(product?.PurchasesAccountCode?.Value))
            {
                product.PurchasesAccountCode.Id = accountCodeLookupHelper.GetId(product.PurchasesAccountCode.Value);
            }

            return product;
        }

        /// <summary>
        /// Collects all errors before deciding, so a failed record lists every missing field in the
        /// fail file. The record fails if the product or any of its prices has errors, including
        /// errors left from earlier steps.
        /// </summary>
        internal override bool PrevalidateRecord(Product product, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (string.IsNullOrEmpty(product?.ProductCode))
            {
                product.Errors.Add("A product code must be provided when uploading products");
            }

            foreach(ProductPrice price in product.Prices)
            {
                PrevalidatePriceList(price);
            }

            if (product?.Errors?.Count > 0 || product.Prices.SelectMany(x => x.Errors).Count() > 0)
            {
                errorMessage = "Record Validation Failed : product (" + product.ProductCode + ") did not meet requirements to be uploaded to Zigaflow.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A non-empty Value is looked up by exact name, and its Id overwrites any Id already
        /// supplied. With no Value, a caller-supplied Id is accepted without a lookup. When neither
        /// is given, an error is recorded. Break point and price are required regardless.
        /// </summary>
        internal void PrevalidatePriceList(ProductPrice productPrice)
        {
            if (!string.IsNullOrEmpty(productPrice.PriceList.Value))
            {
                var priceList = CachedPriceLists.FirstOrDefault(x => x.Name == productPrice.PriceList.Value);
                if (priceList != null && !string.IsNullOrEmpty(priceList.Id))
                {
                    productPrice.PriceList.Id = priceList.Id;
                }
                else
                {
                    productPrice.Errors.Add("Price list with id '" + productPrice.PriceList.Id + "' does not exist on Zigaflow.");
                }
            }
            else if (string.IsNullOrEmpty(productPrice.PriceList.Id))
            {
                productPrice.Errors.Add("A price list id or value (name) must be provided when uploading product prices to Zigaflow.");
            }

            if (!productPrice.BreakPoint.HasValue)
            {
                productPrice.Errors.Add("A break point value must be provided when uploading product prices to Zigaflow.");
            }

            if (!productPrice.Price.HasValue)
            {
                productPrice.Errors.Add("A price must be provided when uploading product prices to Zigaflow.");
            }
        }

        /// <summary>
        /// The product code serves as the match key: an existing product's Id is copied onto the
        /// record so PUT targets it, and otherwise POST creates the product. Any exception from
        /// these calls fails the record in the base loop.
        /// </summary>
        internal override bool ProcessRecord(Product record)
        {
            var result = false;

            //Check if product exists, use product code as unique id
            //Update by id if exists else insert
            Product prodRec = null;
            var matchingRecord = this.Client.Products.GetProductByProductCode(record?.ProductCode)?.Data.FirstOrDefault();

            if (!string.IsNullOrEmpty(matchingRecord?.Id))
            {
                record.Id = matchingRecord.Id;
                prodRec = this.Client.Products.ProcessProduct(record, Method.Put);
                result = true;
            }
            else
            {
                prodRec = this.Client.Products.ProcessProduct(record, Method.Post);
                result = true;
            }

            if(prodRec != null)
            {
                record = prodRec;
            }

            return result;
        }
    }
}
