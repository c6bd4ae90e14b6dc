/*
 * Converts one Sage 200 customer stock-item discount entry, read through a dynamic argument, into
 * a lines-type Discount that carries item, currency, unit and standard-price details. It then
 * stores either a single fixed value taken from the first quantity break or a set of break
 * discounts added by a helper, and returns null for entries with no breaks.
 */
using System;
using System.Runtime.Versioning;
using Sage.Accounting;
using Sage.Accounting.PersistentObjects;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.SystemInformation.Services;
using Sage.Accounting.Exceptions.Financials;
using Sage.ObjectStore;
using Quaberia.Common;
using WeltaFen.Objects;
using Sage.Accounting.Financials;
using Sage.ObjectStore.Builder;

namespace WeltaFen.Sage200V12
{
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup>
    {
        /// <summary>
        /// Members of the dynamic argument are bound at runtime, so a renamed or absent property
        /// fails with a runtime binder exception rather than a compile error.
        /// </summary>
        private Discount GetDiscountFromSage200CustomerStockItemDiscount(dynamic stockItemDiscountCache)
        {
            // Entries without breaks carry no discount values, and the Fixed branch below reads
            // break [0], which would fail on an empty list.
            if( stockItemDiscountCache.StockItemQtyDiscBreaks.Count > 0)
            {
                Discount discount = new Discount()
                {
                    Type = DiscountGroupTypeEnum.LinesDiscount
                };

                discount.CurrencyCode = stockItemDiscountCache.Currency.SYSCurrencyISOCode.Code;
                discount.Code = stockItemDiscountCache.StockItem.Code;
                discount.Description = stockItemDiscountCache.StockItem.Name;
                discount.Name = stockItemDiscountCache.Name;
                discount.ProductGroup = stockItemDiscountCache.StockItem.ProductGroup.Code;
                discount.Unit = stockItemDiscountCache.StockItemUnit.Unit.Name;

                // If more than one price is on the standard band the last one wins; if none is,
                // StandardPrice keeps its default.
                foreach (var stockItemPrice in stockItemDiscountCache.StockItem.StockItemPrices)
                {
                    if (stockItemPrice.PriceBand.ThisIsTheStandardBand)
                    {
                        discount.StandardPrice = System.Convert.ToDouble(stockItemPrice.Price);
                    }
                }

                // AdjustmentType must be set first because the next call takes it as input, and
                // both the discount type and value lookups depend on it.
                discount.AdjustmentType = this.GetAdjustmentTypeFromSage200DiscountType(stockItemDiscountCache.DiscountType);
                discount.DiscountType = this.GetDiscountTypeFromSage200CustomerStockItemDiscountCache(discount.AdjustmentType, stockItemDiscountCache);

                // For Fixed only the first break's value is exported as a single fixed Value; any
                // further breaks are ignored.
                if (discount.DiscountType.Equals(DiscountTypeEnum.Fixed))
                {
                    discount.Value = System.Convert.ToDouble(
                        this.GetDiscountValueFromSage200StockItemQuantityBreakCache(
                            discount.AdjustmentType,
                            stockItemDiscountCache.StockItemQtyDiscBreaks[0]));
                }
                else
                {
                    // Passed by ref, so the helper may replace the discount object; the method
                    // returns whatever reference it holds afterwards.
                    this.AddStockItemQtyBreakDiscountsFromCache(ref discount, stockItemDiscountCache.StockItemQtyDiscBreaks);
                }

                return discount;
            }

            // Null means no discount to export, so callers must check for it.
            return null;
        }
    }
}
