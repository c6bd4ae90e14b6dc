/*
 * Classifies a cached product group discount as Quantity or Volume by checking its quantity breaks
 * and using the modifier helper below. Any adjustment type other than Percentage lets the sign of
 * a break value choose between Plus and Minus.
 */
using Sage.Accounting.PersistentObjects;
using Sage.Manufacturing.BusinessObjects;

using WeltaFen;
using WeltaFen.Objects;
using Quaberia.Common;
using Quaberia.Database.SqlBuilder;

namespace WeltaFen.Sage200V12
{
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<Sage.Accounting.PersistentCustomerDiscountGroup, WeltaFen.Objects.DiscountGroup>
    {
        #region FUNCTIONS

        private WeltaFen.Objects.DiscountTypeEnum GetDiscountTypeFromSage200CustomerProductGroupDiscountCache(WeltaFen.Objects.AdjustmentTypeEnum adjustmentType, dynamic productGroupDiscountFromCache)
        {
            // Quantity needs exactly one break starting at zero quantity whose modifier is Plus.
            // For example, a non-percentage value of 5 gives Quantity. A value of −5, two breaks
            // or a percentage adjustment gives Volume.
            if (productGroupDiscountFromCache.ProductGroupQtyDiscBreaks.Count == 1
                && productGroupDiscountFromCache.ProductGroupQtyDiscBreaks[0].QuantityMoreThan == 0
                && GetModifierTypeFromSage200CustomerDiscountQtyBreakValue(
                        adjustmentType,
                        productGroupDiscountFromCache.ProductGroupQtyDiscBreaks[0].DiscountPercentValue) == ModifierTypeEnum.Plus)
            {
                return DiscountTypeEnum.Quantity;
            }
            return DiscountTypeEnum.Volume;
        }

        private WeltaFen.Objects.ModifierTypeEnum GetModifierTypeFromSage200CustomerDiscountQtyBreakValue(WeltaFen.Objects.AdjustmentTypeEnum adjustmentType, decimal customerDiscountQtyBreakValue)
        {
            // Percentage wins before the value is read, so a percentage break is never Plus or
            // Minus.
            if (adjustmentType == AdjustmentTypeEnum.Percentage)
            {
                return ModifierTypeEnum.Percent;
            }

            // Zero counts as Plus, not Minus.
            if (customerDiscountQtyBreakValue < 0)
            {
                return ModifierTypeEnum.Minus;
            }
            return ModifierTypeEnum.Plus;
        }

        #endregion
    }
}
