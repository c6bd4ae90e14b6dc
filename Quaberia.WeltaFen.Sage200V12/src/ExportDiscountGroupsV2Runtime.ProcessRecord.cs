/*
 * Turns one Sage 200 customer discount group into a DiscountGroup for export, copying its name and
 * description and assigning an external id from Truth keyed on the Sage primary key. Its product
 * group discounts are rebuilt as anonymous objects, with discounts and product groups looked up
 * through GetRecord and two cache fields keyed by database key strings. For each discount, the
 * highest OpLock and DateTimeCreated across the link, the discount and its quantity breaks decide
 * whether it is added. The group's own OpLock and creation date are then passed to the
 * working-value updaters.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting;
using WeltaFen.Objects;
using Sage.Accounting.Common;
using Quaberia.Core;

namespace WeltaFen.Sage200V12
{
    public partial class ExportDiscountGroupsV2Runtime : BaseSdkExportTaskRuntime<PersistentCustomerDiscountGroup, DiscountGroup>
    {
        internal override DiscountGroup ProcessRecord(PersistentCustomerDiscountGroup item)
        {
            return GetDiscountGroupFromSage200CustomerDiscountGroup(item);
        }

        /// <summary>
        /// Reports a serialization failure by logging the group's reference and description, so the
        /// record can be found in Sage; the exception itself is not logged.
        /// </summary>
        protected override void CustomProcessSerializeError(DiscountGroup record, Exception exception)
        {
            var message = $"Discount group with reference {record.Reference} and description {record.Description} could not be exported because it contains an invalid character";
            Parent.Log.Error(message);
        }

        #region Custom Code
        private DiscountGroup GetDiscountGroupFromSage200CustomerDiscountGroup(PersistentCustomerDiscountGroup customerDiscountGroup)
        {
            // The Sage primary key, as a string, becomes the UniqueId and, together with the
            // parent task's Id, the key for the Truth external id lookup.
            string uniqueId = customerDiscountGroup.PrimaryKey.Value.ToString();

            var group = new DiscountGroup
            {
                Id = Truth.GetExternalId(new DiscountGroup(), uniqueId, this.Parent.Id),
                UniqueId = uniqueId,
                Reference = customerDiscountGroup.Name,
                Description = customerDiscountGroup.Description,
            };

            // Product group discounts are added before stock item discounts, so they come first in
            // Discounts.
            AddProductGroupDiscountsToDiscountGroup(ref group, customerDiscountGroup.CustProdGroupDiscounts);
            AddStockItemDiscountsToDiscountGroup(ref group, customerDiscountGroup.CustStockItemDiscounts);
            ReadExternalIdFromTruth(ref group);
            AddCustomFieldCollectionToConnectObject(customerDiscountGroup, group);
            UpdateWorkingOpLock(customerDiscountGroup.OpLock);
            UpdateWorkingCreatedDate(customerDiscountGroup.DateTimeCreated);

            return group;
        }

        /// <summary>
        /// Returns dynamic because the result is an anonymous type, so callers read its properties
        /// through late binding.
        /// </summary>
        private dynamic GetProductGroupDiscount(PersistentCustProdGroupDiscount persistentCustProdGroupDiscount)
        {
            // The key is the discount's own database key rather than the customer link's key, so
            // links that point to the same discount use the same key.
            return GetRecord(ref _productGroupDiscountCache, persistentCustProdGroupDiscount.ProductGroupDiscountDbKey.ToString(), () =>
            {
                var persistentProductGroupDiscount = persistentCustProdGroupDiscount.ProductGroupDiscount;
                var productGroup = GetProductGroup(persistentProductGroupDiscount);

                // Anonymous type properties are read-only, but the list they hold can still be
                // filled by the loop below.
                var discount = new
                {
                    OpLock = persistentProductGroupDiscount.OpLock,
                    DateTimeCreated = persistentProductGroupDiscount.DateTimeCreated,
                    ProductGroup = new
                    {
                        Code = productGroup.Code,
                        Description = productGroup.Description,
                    },
                    Name = persistentProductGroupDiscount.Name,
                    ProductGroupQtyDiscBreaks = new List<dynamic>(),
                };

                foreach (var persistentProductGroupQtyDiscBreak in persistentProductGroupDiscount.ProductGroupQtyDiscBreaks)
                {
                    discount.ProductGroupQtyDiscBreaks.Add(new
                    {
                        OpLock = persistentProductGroupQtyDiscBreak.OpLock,
                        DateTimeCreated = persistentProductGroupQtyDiscBreak.DateTimeCreated,
                        QuantityMoreThan = persistentProductGroupQtyDiscBreak.QuantityMoreThan,
                        DiscountPercentValue = persistentProductGroupQtyDiscBreak.DiscountPercentValue,
                    });
                }

                return discount;
            });
        }

        private dynamic GetProductGroup(PersistentProductGroupDiscount persistentProductGroupDiscount)
        {
            // Both GetProductGroup overloads pass _productGroupCache and a ProductGroupDbKey, so a
            // product group reached through a discount or through a stock item uses the same cache
            // and key.
            return GetRecord(ref _productGroupCache, persistentProductGroupDiscount.ProductGroupDbKey.ToString(), () =>
            {
                var persistentProductGroup = persistentProductGroupDiscount.ProductGroup;

                return new
                {
                    Code = persistentProductGroup.Code,
                    Description = persistentProductGroup.Description,
                };
            });
        }

        private dynamic GetProductGroup(PersistentStockItem persistentStockItem)
        {
            return GetRecord(ref _productGroupCache, persistentStockItem.ProductGroupDbKey.ToString(), () =>
            {
                var persistentProductGroup = persistentStockItem.ProductGroup;

                return new
                {
                    Code = persistentProductGroup.Code,
                    Description = persistentProductGroup.Description,
                };
            });
        }

        private void AddProductGroupDiscountsToDiscountGroup(ref DiscountGroup discountGroup, PersistentCustProdGroupDiscounts customerProductGroupDiscounts)
        {
            foreach (PersistentCustProdGroupDiscount persistentCustProdGroupDiscount in customerProductGroupDiscounts)
            {
                // The OpLock and creation date are reset for each discount, so each one is judged
                // only on its own link, discount and breaks.
                long oplock = 0;
                DateTime createdDate = DateTime.MinValue;

                oplock = GetHighestOplock(oplock, persistentCustProdGroupDiscount.OpLock);
                createdDate = GetHighestDateTimeCreated(createdDate, persistentCustProdGroupDiscount.DateTimeCreated);

                var productGroupDiscount = GetProductGroupDiscount(persistentCustProdGroupDiscount);

                // The discount and its breaks are dynamic here, so these calls are bound at run
                // time.
                oplock = GetHighestOplock(oplock, productGroupDiscount.OpLock);
                createdDate = GetHighestDateTimeCreated(createdDate, productGroupDiscount.DateTimeCreated);

                // If GetHighestOplock keeps the larger value, a link with OpLock 3, a discount
                // with 7 and breaks with 5 and 9 give 9, so a change to any one break counts as a
                // change to the discount.
                foreach (var productGroupQtyDiscBreak in productGroupDiscount.ProductGroupQtyDiscBreaks)
                {
                    oplock = GetHighestOplock(oplock, productGroupQtyDiscBreak.OpLock);
                    createdDate = GetHighestDateTimeCreated(createdDate, productGroupQtyDiscBreak.DateTimeCreated);
                }

                if (ShouldAddDiscountToDiscountGroup(oplock, createdDate))
                {
                    Discount discount = GetDiscountFromSage200CustomerProductGroupDiscount(productGroupDiscount);

                    // A null result from the converter is skipped rather than added to the group.
                    if (discount != null)
                    {
                        discountGroup.Discounts.Add(discount);
                    }
                }
            }
        }
        #endregion
    }
}
