/*
 * Helpers for the discount group export that classify Sage 200 discount data. An adjustment type
 * is parsed from a discount type's name. That type decides whether a quantity break's amount or
 * percent value is read. The first break's value, the number of breaks and the break's starting
 * quantity then pick a fixed or percent discount type.
 */
using System;
using Sage.Common.Syndication;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Sage.Accounting;

namespace WeltaFen.Sage200V12
{
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, Objects.DiscountGroup>
    {
        #region Utilities

        private AdjustmentTypeEnum GetAdjustmentTypeFromSage200DiscountType(PersistentDiscountType discountType)
        {
            AdjustmentTypeEnum ret = AdjustmentTypeEnum.NoPreference;
            // Spaces are stripped before parsing, and the match is case-sensitive; if parsing
            // fails, ret holds the enum's default value.
            Enum.TryParse(discountType.Name.Replace(" ",string.Empty), out ret);
            return ret;
        }

        private DiscountTypeEnum GetDiscountTypeFromSage200CustomerStockItemDiscountCache(
            AdjustmentTypeEnum adjustmentType, dynamic stockItemDiscountCache)
        {
            // The caller must supply at least one quantity break, since index zero is read
            // directly.
            decimal firstQuantityBreak = GetDiscountValueFromSage200StockItemQuantityBreakCache(adjustmentType,
                stockItemDiscountCache.StockItemQtyDiscBreaks[0]);
            var modifierType = GetModifierTypeFromSage200CustomerDiscountQtyBreakValue(adjustmentType,
                firstQuantityBreak);

            //a single break starting at quantity zero is a fixed discount
            if (stockItemDiscountCache.StockItemQtyDiscBreaks.Count == 1
                && stockItemDiscountCache.StockItemQtyDiscBreaks[0].QuantityMoreThan == 0
                && (modifierType == ModifierTypeEnum.Percent || modifierType == ModifierTypeEnum.Subtract))
            {
                return DiscountTypeEnum.Fixed;    
            }

            // Several breaks, a first break above zero, or any other modifier type all fall
            // through to percent.
            return DiscountTypeEnum.Percent;
        }

        private decimal GetDiscountValueFromSage200StockItemQuantityBreakCache(AdjustmentTypeEnum adjustmentType,
            dynamic stockItemQuantityBreakCache)
        {
            // Every adjustment type except Percent reads the amount value; the dynamic result is
            // cast to decimal.
            return (decimal) (adjustmentType != AdjustmentTypeEnum.Percent
                ? stockItemQuantityBreakCache.DiscountAmountValue
                : stockItemQuantityBreakCache.DiscountPercentValue);
        }

        #endregion
      
    }

}
