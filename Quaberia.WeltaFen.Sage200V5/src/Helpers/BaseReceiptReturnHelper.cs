/*
 * Adapts the generic purchase-document adjustment flow to Sage receipt/return adjustments that
 * record goods against a purchase order or return. It picks a direct-delivery adjustment when any
 * order line is delivered direct from the supplier, and copies the goods note date, reference and
 * narrative onto the adjustment. It assigns a warehouse bin to items that name a location, and
 * adds each requested quantity to the line's receipt/return quantity. The generic base drives
 * these overrides; the amend receipt/return types are named as the undo counterpart.
 */
using System;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using Sage.Accounting.POP;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using Sage.Common.Data;
using Sage.ObjectStore;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class BaseReceiptReturnHelper : GenericPurchaseDocumentAdjustmentHelper<POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem>
    {
        public BaseReceiptReturnHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, false, trackUndos)
        {
        }

        /// <summary>
        /// Scans the Sage order's lines and stops at the first one flagged
        /// DeliveryDirectFromSupplier. A null document or a null line collection counts as false.
        /// </summary>
        private bool ContainsDirectDeliveryLines(POPOrderReturn sageDocument)
        {
            bool ret = false;
            if (sageDocument != null && sageDocument.Lines != null)
            {
                for (int i = 0; i < sageDocument.Lines.Count; i++)
                {
                    if (sageDocument.Lines[i].DeliveryDirectFromSupplier)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        #region Overrides
        protected override POPReceiptReturnAdjustment InstantiateSageDocumentAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument)
        {
            // A POPDirectDeliveryReceiptAdjustment is used for the whole document if even one line
            // is direct delivery. Otherwise the base picks the adjustment type.
            if (ContainsDirectDeliveryLines(sageDocument))
            {
                return new POPDirectDeliveryReceiptAdjustment();
            }
            else
            {
                return base.InstantiateSageDocumentAdjustment(quaberiaDocument, sageDocument);
            }
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Links the adjustment to the Sage order, then populates its receipt/return items.
            // PopulateAdjustment calls PopulateReceiptReturns again after setting the goods note
            // fields.
            sageDocumentAdjustment.OrderReturn = sageDocument;
            sageDocumentAdjustment.PopulateReceiptReturns();
        }

        protected override void PopulateAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Only the date part of GoodsNoteDate is used. When it is null, the adjustment's
            // existing date is kept.
            sageDocumentAdjustment.AdjustmentDate = quaberiaDocument.GoodsNoteDate.HasValue ? quaberiaDocument.GoodsNoteDate.Value.Date : sageDocumentAdjustment.AdjustmentDate;
            sageDocumentAdjustment.SupplierGRNNo = quaberiaDocument.GoodsNoteReference;
            // A blank or whitespace reference on a document with any direct delivery line becomes
            // the text "Direct Delivery". On other documents it stays blank.
            if (string.IsNullOrWhiteSpace(sageDocumentAdjustment.SupplierGRNNo) && ContainsDirectDeliveryLines(sageDocument))
            {
                sageDocumentAdjustment.SupplierGRNNo = "Direct Delivery";
            }
            // The narrative is copied as given, including null.
            sageDocumentAdjustment.AdjustmentNarrative = quaberiaDocument.GoodsNoteNarrative;
            sageDocumentAdjustment.PopulateReceiptReturns();
        }

        protected override void PopulateAdjustmentItem(Item quaberiaItem, POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // Items with no Location skip the bin lookup, so the adjustment item keeps its
            // existing bin.
            if (!string.IsNullOrEmpty(quaberiaItem.Location))
            {
                // An empty Bin is passed as null, so ProductHelper filters on the warehouse name
                // only.
                BinItemWarehouseView warehouseBin = _productHelper.GetWarehouseBin(sageDocumentAdjustmentItem.ItemCode, quaberiaItem.Location, !string.IsNullOrEmpty(quaberiaItem.Bin) ? quaberiaItem.Bin : null);
                if (warehouseBin != null)
                {
                    // Registers Ex20416Exception as an allowable warning for this item, and does
                    // so ahead of setting BinItem.
                    Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20416Exception));
                    sageDocumentAdjustmentItem.BinItem = warehouseBin.BinItem;
                }
                else
                {
                    // For example: The warehouse 'Main' and bin 'A1' was not found on product
                    // 'X1'. The bin part is left out when Bin is empty. The same message appears
                    // when the product code itself is not found.
                    throw new Exception(string.Format("The warehouse '{0}'{1} was not found on product '{2}'", quaberiaItem.Location, (!string.IsNullOrEmpty(quaberiaItem.Bin) ? string.Format(" and bin '{0}'", quaberiaItem.Bin) : string.Empty), sageDocumentAdjustmentItem.ItemCode));
                }
            }

        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        protected override int GetAdjustmentItemCountFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.ReceiptReturnItems.Count;
        }

        protected override void PostAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Post();
        }

        protected override void DiscardAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
        }

        protected override void CleanupAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Dispose();
        }

        protected override POPReceiptReturnItems GetSageDocumentAdjustmentItemsFromAdjustment(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.ReceiptReturnItems;
        }

        protected override void PreprocessAdjustmentItems(POPReceiptReturnItems sageAdjustmentItems)
        {
            foreach (var sageDocumentAdjustmentItem in sageAdjustmentItems)
            {
                // The loop exists only for the side effect of reading StockItemType on each item,
                // which the inline comment ties to serialization.
                var stockItemType = ((POPReceiptReturnItem)sageDocumentAdjustmentItem).StockItemType;// just get the type to fix the factory when serializing
            }
        }

        protected override void PostAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
        }

        protected override void DiscardAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override void CleanupAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPOrderReturnLineID;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPOrderReturnLine.PrintSequenceNumber;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(POPReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // Returns what is still left to receive or return on the line. For example,
            // OutstandingQuantity 10 with ReceiptReturnQuantity 4 gives 6.
            return sageDocumentAdjustmentItem.OutstandingQuantity - sageDocumentAdjustmentItem.ReceiptReturnQuantity;
        }

        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, POPReceiptReturnItem sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Adds to the quantity already entered, the opposite of the amend helper, which
            // subtracts. For example, 4 plus an adjustment of 2 gives 6, which lowers the figure
            // from GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem by 2.
            sageDocumentAdjustmentItem.ReceiptReturnQuantity += thisAdjustment;
        }

        protected override Sage.Common.Data.DbKey GetAdjustmentDbKey(POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // A null adjustment yields DbKey.Null.
            DbKey adjustmentKey = DbKey.Null;
            if (sageDocumentAdjustment != null)
            {
                // The key comes from the adjustment's own GRN, not from a line item as in the
                // amend helper.
                adjustmentKey = sageDocumentAdjustment.GRN.POPReceiptReturn;
            }
            return adjustmentKey;
        }
        #endregion Overrides
    }
}
