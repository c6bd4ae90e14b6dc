/*
 * Imports products from the company's products collection into the Sage products resource,
 * building on the shared goods import. Initialise adds a product lookup as the goods lookup and a
 * lookup for product sales price types, and Deinitialise drops that price type lookup.
 * ProcessRecord runs the base goods processing first. Only when that succeeds does it resolve the
 * purchase ledger account, the purchase tax rate and each sales price type to Sage ids, logging an
 * error and returning false at the first one it cannot find.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Product;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Import Products", "Workflow")]
    [HelpLink("sage-business-cloud/import-products.html")]
    public class ImportProducts : ImportGoods<Product>
    {
        #region Constructors and Destructors

        /// <summary>
        /// The resource passed to the base is the same string GetResource returns.
        /// </summary>
        public ImportProducts() : base("products")
        {
            Name = "Import Products";
        }

        #endregion

        #region Other Fields and Properties

        private ProductSalesPriceTypeLookup _productSalesPriceTypeLookup;

        #endregion

        #region Initialisation & Deinitialisation Functions

        protected override void Initialise()
        {
            base.Initialise();

            // This is assigned after base.Initialise, so the product lookup is what GoodsLookup
            // holds once initialisation ends.
            GoodsLookup = new ProductLookup(Client);

            // Only the sales price matching below uses this lookup; Deinitialise clears it again.
            _productSalesPriceTypeLookup = new ProductSalesPriceTypeLookup(Client);
        }

        protected override void Deinitialise()
        {
            base.Deinitialise();

            _productSalesPriceTypeLookup = null;
        }

        #endregion

        #region Protected Functions

        protected override List<Product> GetCollection(SageOneCompany company)
        {
            return company.products;
        }

        protected override string GetResource()
        {
            return "products";
        }

        protected override bool ProcessRecord(Product record)
        {
            // Base goods processing must succeed first; when it fails, the method returns false at
            // the end and leaves the purchase and price fields untouched.
            if (base.ProcessRecord(record))
            {
                #region Match Purchase Ledger Account
                
                if (string.IsNullOrEmpty(record.purchase_ledger_account_id) && record.purchase_ledger_account != null)
                {
                    // An id given directly is kept; the lookup runs only when the id is empty and
                    // a ledger account object is present. The error names the nominal code and the
                    // name, falling back to display_name.
                    record.purchase_ledger_account_id = LedgerAccountLookup.GetLedgerAccountId(record.purchase_ledger_account);
                    if (string.IsNullOrEmpty(record.purchase_ledger_account_id))
                    {
                        LogError(record, $"No matching ledger account was found in Sage Business Cloud Accounting with nominal code {record.purchase_ledger_account.nominal_code} or name '{(string.IsNullOrEmpty(record.purchase_ledger_account.name) ? record.purchase_ledger_account.display_name : record.purchase_ledger_account.name)}'.");

                        return false;
                    }
                }

                #endregion

                #region Match Purchase Tax Rate

                if (string.IsNullOrEmpty(record.purchase_tax_rate_id) && record.purchase_tax_rate != null)
                {
                    // As with the ledger account, the tax rate object is resolved only when no
                    // purchase_tax_rate_id was given.
                    record.purchase_tax_rate_id = TaxRateLookup.GetTaxRateId(record.purchase_tax_rate);
                    if (string.IsNullOrEmpty(record.purchase_tax_rate_id))
                    {
                        LogError(record, $"No matching tax rate was found in Sage Business Cloud Accounting with name '{record.purchase_tax_rate.name}'.");

                        return false;
                    }
                }

                #endregion

                #region Match Sales Price Types

                // Unlike stock items, every sales price with a type object is looked up even when
                // it already has a type id; a price without a type object keeps its type id as
                // given.
                if (record.sales_prices != null)
                {
                    // Loop through each of the sales prices.
                    foreach (var salesPrice in record.sales_prices)
                    {
                        if (salesPrice.product_sales_price_type == null)
                        {
                            continue;
                        }

                        // Check that we have the product sales price type.
                        var productSalesPriceType = _productSalesPriceTypeLookup.GetProductSalesPriceType(salesPrice.product_sales_price_type);

                        // Check that we can find the product sales price type.
                        if (productSalesPriceType != null)
                        {
                            // Any product_sales_price_type_id already on the price is overwritten
                            // with the id found by the lookup.
                            salesPrice.product_sales_price_type_id = productSalesPriceType.id;
                        }
                        else
                        {
                            // The message names the field it reports: name when that is set,
                            // otherwise displayed_as.
                            LogError(record, $"No matching product sales price type was found in Sage Business Cloud Accounting with {(!string.IsNullOrEmpty(salesPrice.product_sales_price_type.name) ? "name" : "displayed_as")} '{(!string.IsNullOrEmpty(salesPrice.product_sales_price_type.name) ? salesPrice.product_sales_price_type.name : salesPrice.product_sales_price_type.displayed_as)}'.");

                            // Prices after the first unmatched one are left unprocessed.
                            return false;
                        }
                    }
                }
                
                #endregion

                return true;
            }

            return false;
        }

        #endregion
    }
}
