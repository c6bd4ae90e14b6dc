/*
 * Imports stock items from the company's stock_items collection into the Sage stock_items
 * resource, building on the shared goods import. Initialise sets a stock item lookup as the goods
 * lookup and adds a lookup for product sales price types. ProcessRecord runs the base goods
 * processing first. When that succeeds, it resolves the purchase ledger account, the purchase tax
 * rate and the sales price types to Sage ids. Each step fills an id only when it is missing, and
 * the record fails at the first value that cannot be matched.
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
    [Task("Import Stock Items", "Workflow")]
    [HelpLink("sage-business-cloud/import-stock-items.html")]
    public class ImportStockItems : ImportGoods<StockItem>
    {
        #region Constructors and Destructors

        public ImportStockItems() : base("stock_items")
        {
            Name = "Import Stock Items";
        }

        #endregion

        #region Other Fields and Properties

        private ProductSalesPriceTypeLookup _productSalesPriceTypeLookup;

        #endregion

        #region Initialisation & Deinitialisation Functions

        protected override void Initialise()
        {
            base.Initialise();

            // This is assigned after base.Initialise, so the stock item lookup is what GoodsLookup
            // holds once initialisation ends.
            GoodsLookup = new StockItemLookup(Client);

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

        protected override List<StockItem> GetCollection(SageOneCompany company)
        {
            return company.stock_items;
        }

        protected override string GetResource()
        {
            return "stock_items";
        }

        protected override bool ProcessRecord(StockItem record)
        {
            // When the base goods processing fails, the method returns false at the end and leaves
            // the purchase and price fields untouched.
            if (base.ProcessRecord(record))
            {
                #region Match Purchase Ledger Account

                if (string.IsNullOrEmpty(record.purchase_ledger_account_id) && record.purchase_ledger_account != null)
                {
                    // The lookup only runs when no purchase_ledger_account_id was given and a
                    // ledger account object is present.
                    record.purchase_ledger_account_id = LedgerAccountLookup.GetLedgerAccountId(record.purchase_ledger_account);

                    if (string.IsNullOrEmpty(record.purchase_ledger_account_id))
                    {
                        // The error names the nominal code and the name, falling back to
                        // display_name when name is empty.
                        LogError(record, $"No matching ledger account was found in Sage Business Cloud Accounting with nominal code {record.purchase_ledger_account.nominal_code} or name '{(string.IsNullOrEmpty(record.purchase_ledger_account.name) ? record.purchase_ledger_account.display_name : record.purchase_ledger_account.name)}'.");

                        return false;
                    }
                }

                #endregion

                #region Match Purchase Tax Rate

                if (string.IsNullOrEmpty(record.purchase_tax_rate_id) && record.purchase_tax_rate != null)
                {
                    // Keep this for backwards compatibility.
                    if (string.IsNullOrEmpty(record.purchase_tax_rate.id))
                    {
                        // A tax rate object without its own id is matched through the lookup,
                        // which fails the record when nothing is found.
                        record.purchase_tax_rate_id = TaxRateLookup.GetTaxRateId(record.purchase_tax_rate);
                        if (string.IsNullOrEmpty(record.purchase_tax_rate_id))
                        {
                            LogError(record, $"No matching tax rate was found in Sage Business Cloud Accounting with name '{record.purchase_tax_rate.name}'.");

                            return false;
                        }
                    }
                    else
                    {
                        // A tax rate object that carries its own id is used directly, without a
                        // lookup.
                        record.purchase_tax_rate_id = record.purchase_tax_rate.id;
                    }
                }

                #endregion

                #region Match Sales Price Types

                if (record.sales_prices != null)
                {
                    // Loop through each of the sales prices.
                    foreach (var salesPrice in record.sales_prices)
                    {
                        // Check that we have the product sales price type.
                        if (string.IsNullOrEmpty(salesPrice.product_sales_price_type_id) && salesPrice.product_sales_price_type != null)
                        {
                            // Unlike products, a sales price that already has a type id is left
                            // untouched; only prices missing the id are looked up.
                            var productSalesPriceType = _productSalesPriceTypeLookup.GetProductSalesPriceType(salesPrice.product_sales_price_type);

                            // Check that we can find the product sales price type.
                            if (productSalesPriceType != null)
                            {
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
                }
                
                #endregion

                return true;
            }

            return false;
        }

        #endregion
    }
}
