/*
 * Builds a quantity Discount from a cached Sage 200 customer product group discount, or returns
 * null when the entry has no quantity breaks. The discount type comes from the Consol adjustment
 * type and the entry; a percentage type takes its value from the first break, and any other type
 * is filled by a helper from all breaks.
 */
using System;
using System.Data.SqlClient;
using Quaberia.Database.SqlBuilder;
using Sage.Accounting;
using Sage.Accounting.PersistentObjects;
using Sage.ObjectStore.Builder;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Sage.Common.Utility;
using Sage.Accounting.Common;
using Sage.Common.Extensions;


namespace WeltaFen.Sage200V12
{
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup>
    {
        Discount GetDiscountFromSage200CustomerProductGroupDiscount(dynamic productGroupDiscountFromCache)
        {
            // The argument is dynamic, so its members bind at run time; an empty break list gives
            // null.
            if (productGroupDiscountFromCache.ProductGroupQtyDiscBreaks.Count > 0)
            {
                // convert a Sage 200 'Customer Product Group Discount' to a Quaberia DiscountGroup Discount
                var discount = new Discount();
                discount.Type = DiscountGroupTypeEnum.Quantity;
                discount.Code = productGroupDiscountFromCache.ProductGroup.Code;
                discount.Description = productGroupDiscountFromCache.ProductGroup.Description;
                discount.Name = productGroupDiscountFromCache.Name;
                discount.ProductGroup = productGroupDiscountFromCache.ProductGroup.Code;
                discount.Unit = string.Empty;
                discount.StandardPrice = 0;
                // Set before the type lookup, which takes it as an argument.
                discount.AdjustmentType = AdjustmentTypeEnum.Consol;

                discount.DiscountType = (DiscountTypeEnum)GetDiscountTypeFromSage200CustomerProductGroupDiscountCache(discount.AdjustmentType, productGroupDiscountFromCache);

                if (discount.DiscountType == DiscountTypeEnum.Percentage)
                {
                    // Only the first break counts: breaks of 5 and 10 percent give a Value of 5.
                    discount.Value = Convert.ToDouble(productGroupDiscountFromCache.ProductGroupQtyDiscBreaks[0].DiscountPercentValue);
                }
                else
                {
                    // Passed by ref so the helper can change the returned discount.
                    AddProductGroupQtyBreakDiscountsFromCache(ref discount, productGroupDiscountFromCache.ProductGroupQtyDiscBreaks);
                }
                discount.DateTimeCreated = productGroupDiscountFromCache.DateTimeCreated;
                return discount;
            }
            return null;
        }
    }
}
