/*
 * Imports the input company's price lists into Sage 200 price bands and records each price as
 * succeeded or failed. RunSageImportInternal first totals every price into InCount. It then goes
 * through each list: GetPriceBand finds or creates a band, and SetPrice writes each price to the
 * stock item's entry on that band, using GetStockItemPrice to find that entry.
 * AddToSuccessAndFailFiles uses CopyPrices to split each list into copies added to SuccessCompany
 * and FailCompany, and updates OutCount and ErrorCount. LastResult is set once, after every list
 * has been handled or when an unexpected exception occurs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Accounting.PriceBook;
using Sage.Accounting.Stock;
using Sage.Accounting.SystemManager;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    [Task("Import Price Bands", "Workflow"), HelpLink("sage-200/import-price-bands.html")]
    public class ImportPriceBands : BaseImportTask<PriceList>
    {
        /// <summary>
        /// This setting is read only when a band is created. Any value other than
        /// LinkToStandardPrice gives the new band zero prices.
        /// </summary>
        [Category("Import Settings"), DisplayName("New Selling Price Terms"), Description("Select the selling price terms to use when creating a new price band in Sage")]
        public NewSellingPriceTermsEnum NewSellingPriceTerms { get; set; }

        public ImportPriceBands() : base("price_bands")
        {
            Name = "Import Price Bands";
            NewSellingPriceTerms = NewSellingPriceTermsEnum.SetToZero;
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            try
            {
                // All lists are totalled before any import so that progress is measured against
                // the whole run. For example, lists of 30 and 70 prices give 100, so after 50
                // prices progress shows 50.
                foreach (var priceList in InputCompany.PriceLists)
                {
                    InCount += priceList.Prices.Count;
                }

                // Because records is a float, records / InCount is floating-point division.
                // Integer division would give 50 / 100 = 0.
                float records = 0;

                CurrencyHelper currencyHelper = new CurrencyHelper();
                ProductHelper productHelper = new ProductHelper(log, RunTime.Truth, Parent.Id);

                foreach (PriceList priceList in InputCompany.PriceLists)
                {
                    // Cancellation is checked only between lists, so a list that has started is
                    // always finished.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    // Every price starts in failPrices and leaves only when SetPrice succeeds.
                    // Prices that are never tried, because the band was null or an exception was
                    // thrown, end up in the fail output.
                    PriceCollection successPrices = new PriceCollection();
                    PriceCollection failPrices = new PriceCollection();
                    Price[] priceSet = new Price[priceList.Prices.Count];
                    priceList.Prices.CopyTo(priceSet, 0);
                    failPrices.AddRange(priceSet);

                    try
                    {
                        PriceBand priceBand = GetPriceBand(priceList, currencyHelper);

                        // When no band is returned, none of the list's prices are tried or counted
                        // in records. The progress bar then stays below 100 for the rest of the
                        // run.
                        if (priceBand != null)
                        {
                            foreach (Price price in priceList.Prices)
                            {
                                if (SetPrice(priceBand, priceList, price, productHelper))
                                {
                                    successPrices.Add(price);
                                    failPrices.Remove(price);
                                }

                                records++;
                                progress.Update((int)(records / InCount * 100));
                            }
                        }

                        AddToSuccessAndFailFiles(priceList, successPrices, failPrices);
                    }
                    catch (Exception exception)
                    {
                        // Prices that were already processed before the exception keep their
                        // success or fail placement. Every remaining price stays in the fail set.
                        LogError(priceList, exception);
                        AddToSuccessAndFailFiles(priceList, successPrices, failPrices);
                    }
                }
                // The run reports Success even when individual prices failed. Fail comes only from
                // an exception that reaches the outer catch.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
        }

        private PriceBand GetPriceBand(PriceList priceList, CurrencyHelper currencyHelper)
        {
            // Name is preferred, and Reference is used only when Name is null or empty.
            string priceBandName = !string.IsNullOrEmpty(priceList.Name) ? priceList.Name : priceList.Reference;

            if (!string.IsNullOrEmpty(priceBandName))
            {
                PriceBands priceBands = new PriceBands();
                // The band is matched by name alone. If several bands match, the first one is
                // used.
                priceBands.Query.Filters.Add(new Filter("Name", priceBandName));
                priceBands.Find();

                if (!priceBands.IsEmpty)
                {
                    PriceBand priceBand = priceBands.First;

                    // When the input currency is empty, an existing band is accepted whatever its
                    // currency. A different code rejects the whole list.
                    if (!string.IsNullOrEmpty(priceList.Currency) && priceBand.Currency.CurrencyISOCode.Code != priceList.Currency)
                    {
                        LogError(priceList, "The currency of a price band can't be changed.", "Import Error");
                        return null;
                    }

                    return priceBand;

                }
                else
                {
                    PriceBand newPriceBand = new PriceBand();
                    newPriceBand.Name = priceBandName;
                    newPriceBand.Description = priceBandName;

                    FinancialCurrency currency = currencyHelper.GetCurrencyByIsoCode(priceList.Currency);
                    if (currency != null)
                    {
                        newPriceBand.Currency = currency;
                    }
                    else
                    {
                        LogError(priceList, "The currency '" + priceList.Currency + "' does not exist in Sage.", "Import Error");
                        return null;
                    }

                    // The band is saved before its record is inserted and before stock item prices
                    // are created for it.
                    newPriceBand.Update();

                    if (!string.IsNullOrEmpty(priceList.Id))
                    {
                        // A mapping between the input record and the band name is stored only when
                        // the input list has an Id.
                        RunTime.Truth.InsertRecord(priceList, priceBandName, priceList.Id, Parent.Id);
                    }

                    // Add the newly created price band to the products.
                    newPriceBand.CreateStockItemPrices();

                    if (NewSellingPriceTerms == NewSellingPriceTermsEnum.LinkToStandardPrice)
                    {
                        newPriceBand.SetPrices(Sage.Accounting.PriceBook.NewSellingPriceTerms.LinkToStandardPrice, null);
                    }
                    else
                    {
                        // Either "Set to Zero" or "Do Not Set".
                        newPriceBand.SetPrices(Sage.Accounting.PriceBook.NewSellingPriceTerms.SetToZero, null);
                    }

                    return newPriceBand;
                }
            }
            else
            {
                // The exception is thrown instead of logged so that the per-list catch in
                // RunSageImportInternal logs it and sends the whole list to the fail output.
                throw new Exception("No name or reference was specified for the price band");
            }
        }

        private bool SetPrice(PriceBand priceBand, PriceList priceList, Price price, ProductHelper productHelper)
        {
            // A price with no StoredPrice is logged and counted as failed.
            if (price.StoredPrice != null)
            {
                try
                {
                    // Find the product
                    StockItem product = productHelper.GetProduct(price.StockCode);
                    if (product != null)
                    {
                        // Find the product price for the price band
                        StockItemPrice stockItemPrice = GetStockItemPrice(product, priceBand);

                        // Update the price if required
                        decimal newPrice = (decimal)price.StoredPrice;
                        // Sage is written to only when the value differs or the entry follows the
                        // standard price. An unchanged value skips Update but still returns true.
                        if (stockItemPrice.Price != newPrice || stockItemPrice.UseStandard == true)
                        {
                            // Zero prices are registered as an allowable warning so that Sage's
                            // free-of-charge exception does not stop the update.
                            if (newPrice == 0)
                            {
                                // Supress the warning for a price of zero.
                                Sage.Accounting.Application.AllowableWarnings.Add(stockItemPrice, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
                            }

                            // On a band other than the standard one, the entry is detached from
                            // the standard price so the explicit value takes effect.
                            if (stockItemPrice.UseStandard == true && priceBand.ThisIsTheStandardBand == false)
                            {
                                stockItemPrice.UseStandard = false;
                            }

                            // The price is rounded to five decimal places, so 1.234567 becomes
                            // 1.23457.
                            stockItemPrice.Price = Math.Round((decimal)price.StoredPrice, 5);
                            stockItemPrice.Update();
                        }

                        // Dereference resources
                        stockItemPrice.Dispose();
                        product.Dispose();

                        return true;
                    }
                    else
                    {
                        // After logging, control falls through to the final return false.
                        LogError(priceList, "The product '" + price.StockCode + "' does not exist in Sage", "Import Error");
                    }
                }
                catch (Exception exception)
                {
                    LogError(priceList, exception);
                }
            }
            else
            {
                LogError(priceList, "No price was provided for the product '" + price.StockCode + "'", "Import Error");
            }

            return false;
        }

        private StockItemPrice GetStockItemPrice(StockItem stockItem, PriceBand priceBand)
        {
            StockItemPrices stockItemPrices = stockItem.StockItemPrices;

            StockItemPrice stockItemPrice = null;

            // The filter narrows the product's own price collection to the entry for this band.
            stockItemPrices.Query.Filters.Add(new Filter("PriceBand", priceBand));
            stockItemPrices.Find();

            if (!stockItemPrices.IsEmpty)
            {
                stockItemPrice = stockItemPrices.First;

                return stockItemPrice;
            }
            else
            {
                // A missing band entry throws here. SetPrice's catch logs it and reports the price
                // as failed.
                throw new Exception("The product '" + stockItem.Code + "' does not exist on the price band '" + priceBand.Name + "'.");
            }
        }

        private void AddToSuccessAndFailFiles(PriceList priceList, PriceCollection successPrices, PriceCollection failPrices)
        {
            if (successPrices.Count > 0)
            {
                // Write success file
                PriceList successPriceList = CopyPrices(priceList, successPrices);
                SuccessCompany.PriceLists.Add(successPriceList);
                // Success and error counts are added per price, not per list.
                OutCount += successPrices.Count;
            }

            if (failPrices.Count > 0)
            {
                // Write fail file
                PriceList failPriceList = CopyPrices(priceList, failPrices);
                // The fail copy carries the source list's Errors so that the reasons stay with the
                // failed prices.
                failPriceList.Errors = priceList.Errors;
                FailCompany.PriceLists.Add(failPriceList);
                ErrorCount += failPrices.Count;
            }
        }

        private PriceList CopyPrices(PriceList priceList, PriceCollection prices)
        {
            // The copy keeps the list's identifying fields but replaces its prices with the given
            // subset. Errors are not copied here.
            return new PriceList
            {
                Id = priceList.Id,
                Name = priceList.Name,
                Reference = priceList.Reference,
                Currency = priceList.Currency,
                Prices = prices,
                Type = priceList.Type
            };
        }

        /// <summary>
        /// The label uses Name first, then Reference, and otherwise falls back to the base
        /// identifier.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PriceList record)
        {
            if (!string.IsNullOrEmpty(record.Name))
            {
                return "price list with name '" + record.Name + "'";
            }
            else if (!string.IsNullOrEmpty(record.Reference))
            {
                return "price list with name '" + record.Reference + "'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
