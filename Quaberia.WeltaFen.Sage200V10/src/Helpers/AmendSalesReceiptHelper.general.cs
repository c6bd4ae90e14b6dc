/*
 * Amends receipts already recorded against one sales return through Sage's
 * SOPAmendReceiptAdjustment. The adjustment is limited to the Sage document's number as the single
 * return number, and its receipt items are populated. The items under each return line are
 * flattened into one list for the base class. Each item posts or discards its own changes, while
 * the adjustment-level post and discard are empty. The requested quantity comes from
 * QtyToAmendReceive, and an item's Quantity is what it can be amended by. SalesReceiptHelper acts
 * as the undo.
 */
using System.Collections.Generic;
using Sage.Accounting.SOP;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AmendSalesReceiptHelper : BaseAmendDespatchReceiptHelper<SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem>
    {
        public AmendSalesReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos)
        {
        }
        
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem, SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // Undoing an amended receipt means receiving again, with undo tracking off.
            return new SalesReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend receipt";
        }

        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // SingleReturnNumber is assigned before PopulateReceiptItems so that population runs
            // with the return number set. DoConfirmationOnly is cleared first as well.
            sageDocumentAdjustment.DoConfirmationOnly = false;

            sageDocumentAdjustment.SingleReturnNumber = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateReceiptItems();
        }

        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // Repopulates using the settings already on the adjustment, including the return
            // number from PreprocessAdjustment.
            sageDocumentAdjustment.PopulateReceiptItems();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // Returns the adjustment's own locking coordinator rather than a new one.
            return sageDocumentAdjustment.LockingCoordinator;
        }
        
        protected override int GetAdjustmentItemCountFromAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // Counts the receipt items across all return lines. For example, lines with 1 and 4
            // items give 5, the same as the length of the flattened list.
            int total = 0;

            foreach (SOPAmendReceiptOrderLineItem orderLineItem in sageDocumentAdjustment.ReceiptReturnLineItems)
            {
                total += orderLineItem.ReceiptItems.Count;
            }

            return total;
        }

        /// <summary>
        /// Posting happens item by item in PostAdjustmentItem, so nothing remains to do here.
        /// </summary>
        protected override void PostAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            //  nothing to do here...
        }

        /// <summary>
        /// Changes are discarded item by item in DiscardAdjustmentItem, so nothing remains to do
        /// here.
        /// </summary>
        protected override void DiscardAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            //  nothing to do here...
        }

        protected override List<SOPAmendReceiptItem> GetSageDocumentAdjustmentItemsFromAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // A fresh list is built on each call, in return-line order and then item order. With
            // no return lines the list is empty.
            List<SOPAmendReceiptItem> newList = new List<SOPAmendReceiptItem>();

            foreach (SOPAmendReceiptOrderLineItem orderLineItem in sageDocumentAdjustment.ReceiptReturnLineItems)
            {
                foreach (SOPAmendReceiptItem adjustmentItem in orderLineItem.ReceiptItems)
                {
                    newList.Add(adjustmentItem);
                }
            }

            return newList;
        }

        protected override void PreprocessAdjustmentItems(List<SOPAmendReceiptItem> sageAdjustmentItemEnumerator)
        {
            //  nothing to do here...
        }

        protected override void PostAdjustmentItem(SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Each amended receipt item commits its own change.
            sageDocumentAdjustmentItem.Post();
        }

        protected override void DiscardAdjustmentItem(SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Rolls back the changes on this item only.
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAmendReceive counts as zero.
            return quaberiaItemToProcess.QtyToAmendReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendReceive = qty;
        }   
        
        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // The quantity already received on the item caps how far it can be amended.
            return sageDocumentAdjustmentItem.Quantity;
        }
    }
}
