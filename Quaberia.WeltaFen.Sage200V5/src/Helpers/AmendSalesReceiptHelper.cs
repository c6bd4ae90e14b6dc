/*
 * Lowers the quantities already received on a single Sage sales return. Preprocessing limits the
 * amend receipt adjustment to the return's own document number and fills it with receipt items.
 * Those items are nested under return line items and are flattened into one list for the base
 * helper. The adjustment is subtracted from each item's receipt quantity, with allocations
 * adjusted as well. Posting and discarding happen only at item level; the adjustment-level hooks
 * are empty. A SalesReceiptHelper acts as the undo.
 */
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.SOP;
using Sage.Accounting.Stock;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class AmendSalesReceiptHelper : BaseAmendDespatchReceiptHelper<SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem>
    {
        public AmendSalesReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem, SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // Reverses an amended receipt with a plain sales receipt; it is created with false as
            // its last argument.
            return new SalesReceiptHelper(log, truth, workflowId, false);
        }


        protected override string GetAdjustmentFriendlyName()
        {
            return "amend receipt";
        }

        /// <summary>
        /// Confirmation-only mode is turned off and the adjustment is restricted to this return's
        /// DocumentNo through SingleReturnNumber. Receipt items are populated only after both
        /// fields are set.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DoConfirmationOnly = false;
            sageDocumentAdjustment.SingleReturnNumber = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateReceiptItems();
        }

        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            // Refills the receipt items and leaves the fields set in PreprocessAdjustment
            // unchanged.
            sageDocumentAdjustment.PopulateReceiptItems();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        /// <summary>
        /// Sums the receipt items under every return line, e.g. return lines with 1 and 4 items
        /// give 5, and an adjustment with no lines gives 0.
        /// </summary>
        protected override int GetAdjustmentItemCountFromAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            int itemCount = 0;
            foreach (SOPAmendReceiptOrderLineItem item in sageDocumentAdjustment.ReceiptReturnLineItems)
            {
                itemCount += item.ReceiptItems.Count;
            }

            return itemCount;
        }

        /// <summary>
        /// No whole-adjustment post, because each receipt item is posted in PostAdjustmentItem.
        /// </summary>
        protected override void PostAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
        }

        /// <summary>
        /// No whole-adjustment discard, because each item is discarded in DiscardAdjustmentItem.
        /// </summary>
        protected override void DiscardAdjustment(SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
        }

        /// <summary>
        /// Builds a flat list of receipt items, line by line and then item by item within each
        /// line. Each element is cast to SOPAmendReceiptOrderLineItem to reach its ReceiptItems.
        /// </summary>
        protected override List<SOPAmendReceiptItem> GetSageDocumentAdjustmentItemsFromAdjustment(
            SOPAmendReceiptAdjustment sageDocumentAdjustment)
        {
            List<SOPAmendReceiptItem> items = new List<SOPAmendReceiptItem>();
            foreach (var item in sageDocumentAdjustment.ReceiptReturnLineItems)
            {
                foreach (SOPAmendReceiptItem item2 in ((SOPAmendReceiptOrderLineItem)item).ReceiptItems)
                {
                    items.Add(item2);
                }
            }

            return items;
        }

        protected override void PreprocessAdjustmentItems(List<SOPAmendReceiptItem> sageAdjustmentItemEnumerator)
        {
        }

        protected override void PostAdjustmentItem(SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Commits this single receipt item.
            sageDocumentAdjustmentItem.Post();
        }

        protected override void DiscardAdjustmentItem(SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Undoes pending changes on this item only.
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(
            SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Exposes the item's TraceableAdjustment to the base helper.
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SOPAmendReceiptItem sageDocumentAdjustmentItem,
            ref decimal thisAdjustment)
        {
            // Ex20285Exception is allowed as a warning for this item before its quantity is
            // changed. Allocations are adjusted alongside the quantity. Example: ReceiptQuantity 8
            // and thisAdjustment 3 give NewReceiptQuantity 5.
            Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20285Exception));
            sageDocumentAdjustmentItem.DoAdjustAllocations = true;
            sageDocumentAdjustmentItem.NewReceiptQuantity = sageDocumentAdjustmentItem.ReceiptQuantity - thisAdjustment;
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A null QtyToAmendReceive counts as zero.
            return quaberiaItemToProcess.QtyToAmendReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendReceive = qty;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(
            SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // The quantity already received is the amount an amendment can reduce.
            return sageDocumentAdjustmentItem.ReceiptQuantity;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(
            SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // The item code is read from the underlying return line, reached through the receipt
            // line.
            return sageDocumentAdjustmentItem.ReceiptLine.SOPOrderReturnLine.ItemCode;
        }
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(
            SOPAmendReceiptItem sageDocumentAdjustmentItem)
        {
            // Follows the same receipt line to return line path as the SKU.
            return sageDocumentAdjustmentItem.ReceiptLine.SOPOrderReturnLine.PrintSequenceNumber;
        }
    }
}
