/*
 * Builds snapshots of Sage 200 stock item discount data as anonymous objects read through dynamic,
 * and turns cached product group quantity breaks into ProductQtyBreak entries on a Discount. Each
 * Get method passes GetRecord a cache field, the related record's database key as a string, and a
 * delegate that builds the snapshot from the persistent object. GetStockItemDiscount calls
 * GetCurrency, GetStockItem and GetUnit, and GetStockItem calls GetProductGroup and GetPriceBand,
 * so a discount snapshot nests the snapshots of its related records.
 */
#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

using System;
using System.Collections.Generic;
using WeltaFen.Objects;
using Sage.Accounting.PersistentObjects;
using Sage.Accounting;

namespace WeltaFen.Sage200V12 
{

	public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime <Sage.Accounting.PersistentCustomerDiscountGroup, WeltaFen.Objects.DiscountGroup>
	{
		/// <summary>
		/// The list is changed in place through discount.ProductQtyBreaks. ModifierType comes from
		/// the discount's AdjustmentType together with the signed percent, but Value keeps only the
		/// absolute percent: a break of -5 is stored as 5, and its sign reaches the result only
		/// through ModifierType.
		/// </summary>
		private void AddProductGroupQtyBreakDiscountsFromCache(ref Discount discount, List<dynamic> productGroupQuantityDiscountBreaksFromCache)

		{

			foreach(dynamic productGroupQuantityDiscountBreakFromCache in productGroupQuantityDiscountBreaksFromCache)

			{

				var productQuantityDiscountBreaks = discount.ProductQtyBreaks;

				productQuantityDiscountBreaks.Add(new ProductQtyBreak() {
ModifierType = GetModifierTypeFromSage200CustomerDiscountQtyBreakValue(discount.AdjustmentType, productGroupQuantityDiscountBreakFromCache.DiscountPercentValue),
Quantity = Convert.ToDouble(productGroupQuantityDiscountBreakFromCache.QuantityMoreThan),
Value = Math.Abs(Convert.ToDouble(productGroupQuantityDiscountBreakFromCache.DiscountPercentValue))
} );

			}

		}

		private dynamic GetStockItemDiscount(PersistentCustStockItemDiscount persistentCustStockItemDiscount)

		{

			// The cache key is the stock item discount's own key, not the customer discount's, so
			// customer discounts that point at the same stock item discount look up the same
			// entry.
			return GetRecord(ref _stockItemDiscountCache, persistentCustStockItemDiscount.StockItemDiscountDbKey.ToString(), delegate()

			{

				PersistentStockItemDiscount persistentStockItemDiscount = persistentCustStockItemDiscount.StockItemDiscount;

				var currency = GetCurrency(persistentStockItemDiscount);

				var stockItem = GetStockItem(persistentStockItemDiscount);

				var unit = GetUnit(persistentStockItemDiscount);

				
				// StockItemQtyDiscBreaks starts empty and is filled by the loop below before the
				// snapshot is returned.
				var stockItemDiscount = new {
OpLock = persistentStockItemDiscount.OpLock,
DateTimeCreated = persistentStockItemDiscount.DateTimeCreated,
StockItemQtyDiscBreaks = new List<dynamic>(),
Currency = currency,
StockItem = stockItem,
StockItemUnit = new {
Unit = unit
},
Name = persistentStockItemDiscount.Name,
DiscountType = persistentStockItemDiscount.DiscountType
};

				foreach(PersistentStockItemQtyDiscBreak persistentStockItemQtyDiscBreak in persistentStockItemDiscount.StockItemQtyDiscBreaks)

				{

					// Both the amount and the percent value are copied for each break.
					stockItemDiscount.StockItemQtyDiscBreaks.Add(new {
OpLock = persistentStockItemQtyDiscBreak.OpLock,
DateTimeCreated = persistentStockItemQtyDiscBreak.DateTimeCreated,
QuantityMoreThan = persistentStockItemQtyDiscBreak.QuantityMoreThan,
DiscountAmountValue = persistentStockItemQtyDiscBreak.DiscountAmountValue,
DiscountPercentValue = persistentStockItemQtyDiscBreak.DiscountPercentValue
} );

				}

				return stockItemDiscount;

			}

			);

		}

		private dynamic GetStockItem(PersistentStockItemDiscount persistentStockItemDiscount)

		{

			// Keyed by StockItemDbKey, so the stock item snapshot, with its product group and
			// prices, is looked up per stock item rather than per discount.
			return GetRecord(ref _stockItemCache, persistentStockItemDiscount.StockItemDbKey.ToString(), delegate()

			{

				PersistentStockItem persistentStockItem = persistentStockItemDiscount.StockItem;

				var productGroup = GetProductGroup(persistentStockItem);

				var stockItem = new {
Code = persistentStockItem.Code,
Name = persistentStockItem.Name,
ProductGroup = productGroup,
StockItemPrices = new List<dynamic>()
};

				foreach(PersistentStockItemPrice persistentStockItemPrice in persistentStockItem.StockItemPrices)

				{

					var priceBand = GetPriceBand(persistentStockItemPrice);

					// One entry per stock item price, each pairing the price with its band
					// snapshot.
					stockItem.StockItemPrices.Add(new {
PriceBand = priceBand,
Price = persistentStockItemPrice.Price
} );

				}

				return stockItem;

			}

			);

		}

		private dynamic GetUnit(PersistentStockItemDiscount persistentStockItemDiscount)

		{

			// The key is the unit's key reached through StockItemUnit, so stock item units that
			// share a unit map to the same key.
			return GetRecord(ref _unitCache, persistentStockItemDiscount.StockItemUnit.UnitDbKey.ToString(), delegate()

			{

				var unit = new {
Name = persistentStockItemDiscount.StockItemUnit.Unit.Name
};

				return unit;

			}

			);

		}

		private dynamic GetPriceBand(PersistentStockItemPrice persistentStockItemPrice)

		{

			return GetRecord(ref _priceBandCache, persistentStockItemPrice.PriceBandDbKey.ToString(), delegate()

			{

				// Only the standard-band flag is kept from the price band.
				var priceBand = new {
ThisIsTheStandardBand = persistentStockItemPrice.PriceBand.ThisIsTheStandardBand
};

				return priceBand;

			}

			);

		}

		private dynamic GetCurrency(PersistentStockItemDiscount persistentStockItemDiscount)

		{

			return GetRecord(ref _currencyCache, persistentStockItemDiscount.CurrencyDbKey.ToString(), delegate()

			{

				// The nesting repeats the Currency.SYSCurrencyISOCode.Code path of the persistent
				// object, so dynamic readers use the same member names.
				var currency = new {
SYSCurrencyISOCode = new {
Code = persistentStockItemDiscount.Currency.SYSCurrencyISOCode.Code
}
};

				return currency;

			}

			);

			
		}

	}
	#pragma warning restore 1591
}
