/*
 * Adapts the generic purchase-document adjustment flow to Sage amend receipt/return adjustments,
 * whose line items change quantities already receipted or returned. The overrides tell the generic
 * base how to prepare the adjustment against one order: set its single order number, then load its
 * lines. They also say how to read and lower each line's quantity, and how to post, discard and
 * dispose of the adjustment and its items. The constructor passes true to the base, where
 * BaseReceiptReturnHelper passes false. The plain receipt/return adjustment types are named as the
 * counterpart.
 */
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using Sage.Accounting.POP;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.Stock;
using Sage.Common.Data;
using Sage.ObjectStore;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class BaseAmendReceiptReturnHelper : GenericPurchaseDocumentAdjustmentHelper<POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem>
    {
        public BaseAmendReceiptReturnHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, true, trackUndos)
        {
        }

        #region Overrides

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Ties the adjustment to this one order by its document number before the items are
            // loaded. Derived classes set their flags first and then call this.
            sageDocumentAdjustment.SingleOrderReturnNo = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateReceiptReturnItems();
        }

        protected override void PopulateAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Only reloads the items. Unlike BaseReceiptReturnHelper, it copies no goods note
            // date, reference or narrative onto the Sage adjustment.
            sageDocumentAdjustment.PopulateReceiptReturnItems();
        }

        protected override void PopulateAdjustmentFields(ref PurchaseOrder undoDocument, PurchaseOrder quaberiaDocument)
        {
            // Only the three goods note fields are copied onto the undo document. Other header
            // fields are left as they were.
            undoDocument.GoodsNoteReference = quaberiaDocument.GoodsNoteReference;
            undoDocument.GoodsNoteDate = quaberiaDocument.GoodsNoteDate;
            undoDocument.GoodsNoteNarrative = quaberiaDocument.GoodsNoteNarrative;
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        protected override int GetAdjustmentItemCountFromAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Counts ReceiptReturnLineItems, the same collection that
            // GetSageDocumentAdjustmentItemsFromAdjustment returns.
            return sageDocumentAdjustment.ReceiptReturnLineItems.Count;
        }

        protected override void PostAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Post();
        }

        protected override void DiscardAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Rolls back pending changes on the adjustment, whereas BaseReceiptReturnHelper's
            // DiscardAdjustment does nothing.
            sageDocumentAdjustment.DiscardChanges();
        }

        protected override void CleanupAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Dispose();
        }

        protected override POPAmendReceiptReturnItems GetSageDocumentAdjustmentItemsFromAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.ReceiptReturnLineItems;
        }

        protected override void PreprocessAdjustmentItems(POPAmendReceiptReturnItems sageAdjustmentItems)
        {
            // The loop exists only for the side effect of reading StockItemType on each item,
            // which the inline comment ties to serialization. The value itself is not used.
            foreach (var sageDocumentAdjustmentItem in sageAdjustmentItems)
            {
                var stockItemType = ((POPAmendReceiptReturnItem)sageDocumentAdjustmentItem).StockItemType;// just get the type to fix the factory when serializing
            }
        }

        /// <summary>
        /// Nothing is done per item; posting happens for the whole adjustment in PostAdjustment.
        /// </summary>
        protected override void PostAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
        }

        protected override void DiscardAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override void CleanupAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // The order line key is used here rather than a key of the amendment item itself.
            return sageDocumentAdjustmentItem.POPOrderReturnLineID;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPOrderReturnLine.PrintSequenceNumber;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // The quantity is what is already on the receipt/return line. BaseReceiptReturnHelper
            // uses outstanding minus received instead.
            return sageDocumentAdjustmentItem.ReceiptReturnQuantity;
        }

        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, POPAmendReceiptReturnItem sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Subtracts, so an amendment lowers the receipted or returned quantity. For example, a
            // ReceiptReturnQuantity of 10 with thisAdjustment 3 leaves 7.
            sageDocumentAdjustmentItem.ReceiptReturnQuantity -= thisAdjustment;
        }

        protected override Sage.Common.Data.DbKey GetAdjustmentDbKey(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Returns DbKey.Null for a null adjustment. Otherwise the key is the receipt/return
            // taken from the GRN of the first line item.
            DbKey adjustmentKey = DbKey.Null;
            if (sageDocumentAdjustment != null)
            {
                adjustmentKey = sageDocumentAdjustment.ReceiptReturnLineItems.First.GRN.POPReceiptReturn;
            }
            return adjustmentKey;
        }
        #endregion Overrides
    }
}
