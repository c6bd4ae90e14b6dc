/*
 * Lowers the quantities already despatched on a single Sage sales order. Preprocessing limits the
 * amend despatch adjustment to the document's own number and then fills it with despatch items.
 * Sage keeps those items under order line items, and they are flattened into one list for the base
 * helper. For each item, the adjustment is subtracted from the despatch quantity and allocations
 * are adjusted with it. Each item is then posted or discarded on its own, so the adjustment-level
 * post and discard are empty. Reversal goes through a DespatchHelper.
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
    public class AmendDespatchHelper : BaseAmendDespatchReceiptHelper<SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem>
    {
        public AmendDespatchHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth,workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem, SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // A plain despatch serves as the undo for an amended despatch; it is created with
            // false as its last argument.
            return new DespatchHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend despatch";
        }

        /// <summary>
        /// Fields are assigned before PopulateDespatchItems is called. Confirmation-only mode is
        /// switched off, and the adjustment is narrowed to this sales order's DocumentNo.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument,
            SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DoConfirmationOnly = false;
            sageDocumentAdjustment.SingleOrderNumber = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateDespatchItems();
        }

        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument,
            SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            // Repopulates the despatch items without touching the fields set in
            // PreprocessAdjustment.
            sageDocumentAdjustment.PopulateDespatchItems();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        /// <summary>
        /// Counts the despatch items across all order lines rather than counting the lines, e.g.
        /// two lines holding 2 and 3 items give 5; no lines give 0.
        /// </summary>
        protected override int GetAdjustmentItemCountFromAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            int itemCount = 0;
            foreach (SOPAmendDespatchOrderLineItem item in sageDocumentAdjustment.DespatchOrderLineItems)
            {
                itemCount += item.DespatchItems.Count;
            }

            return itemCount;
        }

        /// <summary>
        /// Empty because posting is done item by item in PostAdjustmentItem.
        /// </summary>
        protected override void PostAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
        }

        /// <summary>
        /// Empty because changes are discarded item by item in DiscardAdjustmentItem.
        /// </summary>
        protected override void DiscardAdjustment(SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
        }

        /// <summary>
        /// Flattens the nested collections into one list, keeping order line order and then item
        /// order. The cast is needed because the outer loop does not give each element a typed
        /// variable.
        /// </summary>
        protected override List<SOPAmendDespatchItem> GetSageDocumentAdjustmentItemsFromAdjustment(
            SOPAmendDespatchAdjustment sageDocumentAdjustment)
        {
            List<SOPAmendDespatchItem> items = new List<SOPAmendDespatchItem>();
            foreach (var item in sageDocumentAdjustment.DespatchOrderLineItems)
            {
                foreach (SOPAmendDespatchItem item2 in ((SOPAmendDespatchOrderLineItem)item).DespatchItems)
                {
                    items.Add(item2);
                }
            }

            return items;
        }

        protected override void PreprocessAdjustmentItems(List<SOPAmendDespatchItem> sageAdjustmentItemEnumerator)
        {
        }

        /// <summary>
        /// Each despatch item is committed on its own.
        /// </summary>
        protected override void PostAdjustmentItem(SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Post();
        }

        protected override void DiscardAdjustmentItem(SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // Drops the pending change on this item only.
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A null QtyToAmendDespatch counts as zero.
            return quaberiaItemToProcess.QtyToAmendDespatch.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendDespatch = qty;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(
            SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // The quantity already despatched is what an amendment can reduce.
            return sageDocumentAdjustmentItem.DespatchQuantity;
        }

        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(
            SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // Hands the item's TraceableAdjustment to the base helper.
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SOPAmendDespatchItem sageDocumentAdjustmentItem,
            ref decimal thisAdjustment)
        {
            // Ex20285Exception is registered as an allowable warning for this item before its
            // quantity is changed. DoAdjustAllocations is set so that allocations follow the new
            // quantity. Example: DespatchQuantity 10 and thisAdjustment 4 give NewDespatchQuantity
            // 6.
            Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20285Exception));
            sageDocumentAdjustmentItem.DoAdjustAllocations = true;
            sageDocumentAdjustmentItem.NewDespatchQuantity = sageDocumentAdjustmentItem.DespatchQuantity - thisAdjustment;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(
            SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // The SKU comes from the underlying order line, reached through the despatch line.
            return sageDocumentAdjustmentItem.DespatchLine.SOPOrderReturnLine.ItemCode;
        }

        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(
            SOPAmendDespatchItem sageDocumentAdjustmentItem)
        {
            // Read through the same despatch line to order line path as the SKU.
            return sageDocumentAdjustmentItem.DespatchLine.SOPOrderReturnLine.PrintSequenceNumber;
        }
    }
}
