/*
 * Supplies the steps a generic purchase adjustment helper calls to amend existing receipt or
 * return lines on a Sage order. The Sage amend adjustment is pointed at one order by its document
 * number and its lines are filled. Each line's current quantity is then read and reduced by the
 * amount to amend, and the adjustment is posted, discarded or disposed as the generic flow
 * requires. Subclasses choose receipt or return by setting flags and picking which item quantity
 * to use.
 */
using Sage.Accounting.Common;
using Sage.Accounting.POP;
using Sage.Accounting.Stock;
using Sage.Common.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public abstract class BaseAmendReceiptReturnHelper : GenericPurchaseDocumentAdjustmentHelper<POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem>
    {
        public BaseAmendReceiptReturnHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, true, trackUndos)
        {
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Limits the adjustment to this single order before its receipt and return lines are
            // loaded; the lines are loaded again in PopulateAdjustment.
            sageDocumentAdjustment.SingleOrderReturnNo = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateReceiptReturnItems();
        }

        protected override void PopulateAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.PopulateReceiptReturnItems();
        }

        protected override void PopulateAdjustmentFields(ref PurchaseOrder undoDocument, PurchaseOrder quaberiaDocument)
        {
            // Copies the goods note reference, date and narrative onto the undo document so its
            // reversal carries the same goods note details.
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
            // Counts the amend lines loaded by PopulateReceiptReturnItems.
            return sageDocumentAdjustment.ReceiptReturnLineItems.Count;
        }

        protected override void PostAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Post();
        }

        protected override void DiscardAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DiscardChanges();
        }

        protected override void CleanupAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Releases the Sage adjustment by disposing it; the separate line items are disposed
            // in CleanupAdjustmentItem.
            sageDocumentAdjustment.Dispose();
        }

        protected override POPAmendReceiptReturnItems GetSageDocumentAdjustmentItemsFromAdjustment(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.ReceiptReturnLineItems;
        }

        protected override void PreprocessAdjustmentItems(POPAmendReceiptReturnItems sageAdjustmentItems)
        {
            foreach (POPAmendReceiptReturnItem item in sageAdjustmentItems)
            {
                if (item.StockItemType != StockItemTypeEnum.Serial)
                {
                }
            }
        }

        protected override void PostAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {

        }

        protected override void DiscardAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // Discards pending changes on one line; the adjustment as a whole is discarded
            // separately through DiscardAdjustment.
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
            // Exposes the order line id of each amend line, alongside its item code and print
            // sequence number below, for the generic flow to identify the line.
            return sageDocumentAdjustmentItem.POPOrderReturnLineID;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.POPTradeLine.PrintSequenceNumber;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(POPAmendReceiptReturnItem sageDocumentAdjustmentItem)
        {
            // The amendable quantity is the whole quantity already on the line, not an outstanding
            // balance as in the receipt and return helper.
            decimal outstandingQty = sageDocumentAdjustmentItem.LineUnitQuantity;
            return outstandingQty;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, POPAmendReceiptReturnItem sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Subtracts the amount to amend from the line, e.g. a line of 10 units amended by 3
            // leaves 7.
            sageDocumentAdjustmentItem.LineUnitQuantity -= thisAdjustment;
        }

        protected override DbKey GetAdjustmentDbKey(POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // With no adjustment the key stays DbKey.Null; otherwise it is the receipt or return
            // record behind the first line's goods received note, which needs at least one loaded
            // line.
            DbKey dbKey = DbKey.Null;
            if (sageDocumentAdjustment != null)
            {
                dbKey = sageDocumentAdjustment.ReceiptReturnLineItems.First.GRN.POPReceiptReturn;
            }

            return dbKey;
        }
    }
}
