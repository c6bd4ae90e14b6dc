/*
 * For each customer stock-item discount, takes the highest op-lock and latest creation time across
 * the discount and its quantity breaks, and lets ShouldAddDiscountToDiscountGroup decide from
 * those two values whether to convert it and append it to the group.
 */
using Sage.Accounting;
using Sage.Accounting.Commercials;
using Sage.Accounting.PersistentObjects;
using Sage.ObjectStore;
using System;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V12
{
	public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup>
	{
		#region Methods

		private void AddStockItemDiscountsToDiscountGroup(ref DiscountGroup discountGroup, PersistentCustStockItemDiscounts customerStockItemDiscounts)
		{
			foreach (PersistentCustStockItemDiscount customerStockItemDiscount in customerStockItemDiscounts)
			{
				// Reset for every discount, so each one is judged on its own values and those of
				// its own breaks.
				var highestOplock = 0L;
				var highestDateTimeCreated = DateTime.MinValue;

				highestOplock = GetHighestOplock(highestOplock, customerStockItemDiscount.OpLock);
				highestDateTimeCreated = GetHighestDateTimeCreated(highestDateTimeCreated, customerStockItemDiscount.DateTimeCreated);

				var customerStockItemDiscountAssociation = GetStockItemDiscount(customerStockItemDiscount);

				// Breaks feed the same maxima, so a newer or higher-op-lock break can qualify an
				// otherwise unchanged discount.
				foreach (var quantityDiscountBreak in customerStockItemDiscountAssociation.StockItemQtyDiscBreaks)
				{
					highestOplock = GetHighestOplock(highestOplock, quantityDiscountBreak.OpLock);
					highestDateTimeCreated = GetHighestDateTimeCreated(highestDateTimeCreated, quantityDiscountBreak.DateTimeCreated);
				}

				if (ShouldAddDiscountToDiscountGroup(highestOplock, highestDateTimeCreated))
				{
					Discount discount = GetDiscountFromSage200CustomerStockItemDiscount(customerStockItemDiscountAssociation);

					// A null conversion is skipped and the loop moves on.
					if (discount != null)
					{
						discountGroup.Discounts.Add(discount);
						// Uses the discount's own creation time, not the latest time found among
						// its breaks.
						discount.DateTimeCreated = customerStockItemDiscount.DateTimeCreated;
					}
				}
			}
		}

		#endregion Methods
	}
}
