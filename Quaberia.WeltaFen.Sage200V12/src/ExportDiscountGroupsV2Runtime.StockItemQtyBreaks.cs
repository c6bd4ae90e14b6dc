using Sage.Accounting;
using Sage.Accounting.CBO;
using Sage.Accounting.Commercials;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Financials;
using Sage.ObjectStore;
using Sage.ObjectStore.Builder;
using Sage.Utils;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V12 {
  /// <summary>
  /// ExportDiscountGroupsV2Runtime is called by the SDK Task Runtime Engine.
  /// Exports all the current Discount Groups and their Discounts from Sage 200.
  /// Discount Groups are Customer Groups in Sage 200, all discounts linked to a Customer Group in Sage 200 are seen as a Discount Group in CRM
  /// Discounts are Customer Discounts in Sage 200 and are in the Discount Groups below
  /// </summary>
  public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup> {

    /// <summary>
    /// Add Quantity Break Discount to List of Discounts,
    /// This method deals with the QuantityBreakTypeDiscounts
    /// if this discount type is not set to zero when viewed in Sage 200 CRM
    /// or the AdjustmentTypeDiscount is a Break Type Discount, the value returned is greater than 1 or a -1
    /// all of these discounts must be treated as a scale discount.
    /// </summary>
    /// <param name="discount"></param>
    /// <param name="stockItemQuantityDiscountBreaksFromCache"></param>
    private void AddStockItemQtyBreakDiscountsFromCache(ref Discount discount, List<object> stockItemQuantityDiscountBreaksFromCache) {
      //Convert into double
      foreach(dynamic levelValue in stockItemQuantityDiscountBreaksFromCache) {
        // Each cache entry is a dynamic level and must expose QuantityMoreThan; one break is added
        // per level, in cache order.
        decimal valueAsDecimal = GetDiscountValueFromSage200StockItemQuantityBreakCache(discount.AdjustmentType, levelValue);
        discount.ProductQtyBreaks.Add(
                new ProductQtyBreak() {
                  ModifierType = GetModifierTypeFromSage200CustomerDiscountQtyBreakValue(discount.AdjustmentType, valueAsDecimal),
                  Quantity = Convert.ToDouble(levelValue.QuantityMoreThan),
                  Value = Math.Abs(Convert.ToDouble(valueAsDecimal))
                }
        );
      }
    }

    /// <summary>
    /// Should Discount be added to the Discount Group
    /// </summary>
    /// <param name="highestOplock"></param>
    /// <param name="highestCreatedDateTime"></param>
    /// <returns></returns>
    private bool ShouldAddDiscountToDiscountGroup(long highestOplock, DateTime highestCreatedDateTime) {
      // Records the highest oplock and created date seen before deciding whether to add, so the
      // run's progress advances even for discounts that are skipped.
      UpdateWorkingOpLock(GetOplockAsByteArray(highestOplock));
      UpdateWorkingCreatedDate(highestCreatedDateTime);
      // A full export adds every discount; otherwise only those whose oplock is above the value
      // saved by the last run are added, so an equal oplock counts as unchanged.
      return ExportAllDiscounts || highestOplock > ExportSettings.OpLockValue;
    }
  }
}
