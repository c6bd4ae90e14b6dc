/*
 * Implements the generic sales adjustment hooks for a Sage SOP despatch/receipt adjustment,
 * passing amend as false and leaving the undo types to subclasses. Preprocessing narrows the
 * adjustment to the single order and populates its items. PreprocessAdjustmentItems then zeroes
 * every item, so each later UpdateSageAdjustmentItemQuantity call adds only what was asked for. An
 * item's remaining quantity is the quantity valid to despatch minus the quantity already set.
 * Items are not posted one by one; only the whole adjustment is posted, while discard and dispose
 * work at both levels.
 */
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using Sage.Common.Data;
using System.Collections;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class BaseDespatchReceiptHelper<SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> : GenericSalesDocumentAdjustmentHelper<SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType>
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : IEnumerable
    {
        public BaseDespatchReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, false, trackUndos)
        {
        }

        /// <summary>
        /// Both bounds use the document's number, so only this order's despatch/receipt items are
        /// populated. The range is set before PopulateDespatchReceipts is called.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.OrderReturnNoFrom = sageDocument.DocumentNo;
            sageDocumentAdjustment.OrderReturnNoTo = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateDespatchReceipts();
        }

        /// <summary>
        /// Loads the despatch/receipt items again for the order range held on the adjustment.
        /// </summary>
        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.PopulateDespatchReceipts();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        protected override int GetAdjustmentItemCountFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.DespatchReceiptItems.Count;
        }

        protected override void PostAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Post();
        }

        protected override void DiscardAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DiscardChanges();
        }

        protected override void CleanupAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Dispose();
        }

        protected override SOPDespatchReceiptItems GetSageDocumentAdjustmentItemsFromAdjustment(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.DespatchReceiptItems;
        }

        /// <summary>
        /// Every item starts at 0. For example, an item loaded with quantity 5 is reset to 0 before
        /// any requested quantity is added.
        /// </summary>
        protected override void PreprocessAdjustmentItems(SOPDespatchReceiptItems sageAdjustmentItems)
        {
            foreach (SOPDespatchReceiptItem despatchItem in sageAdjustmentItems)
                despatchItem.Quantity = 0;
        }

        /// <summary>
        /// Item quantities take effect only through PostAdjustment, which posts the whole
        /// adjustment.
        /// </summary>
        protected override void PostAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            // Do nothing
        }

        protected override void DiscardAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override void CleanupAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        protected override Sage.Accounting.Stock.TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        protected override Sage.Common.Data.DbKey GetSageItemLineDbKeyFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            // Casts the item through object to SOPDespatchReceiptItemView to read the key of its
            // order line.
            return ((SOPDespatchReceiptItemView)(object)sageDocumentAdjustmentItem).SOPOrderReturnLineDbKey;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            return ((SOPDespatchReceiptItemView)(object)sageDocumentAdjustmentItem).ItemCode;
        }

        /// <summary>
        /// Scans the order's lines for one whose ID equals the item's order-line key and returns
        /// that line's print sequence. For example, if the item's key matches the second line and
        /// that line has sequence 20, the result is 20. If no line matches, the result is 0.
        /// </summary>
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            var sequenceNumber = 0;
            var sageItemLineDbKey = ((SOPDespatchReceiptItemView)(object)sageDocumentAdjustmentItem).SOPOrderReturnLineDbKey;

            foreach (SOPOrderReturnLine sageItemLine in sageDocumentAdjustmentItem.SOPOrderReturn.Lines)
            {
                if (sageItemLine.SOPOrderReturnLine == sageItemLineDbKey)
                {
                    sequenceNumber = sageItemLine.PrintSequenceNumber;
                    break;
                }
            }

            return sequenceNumber;
        }

        /// <summary>
        /// Worked example: 10 valid to despatch with 4 already set leaves 6. Straight after
        /// zeroing, the result is the full 10.
        /// </summary>
        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPDespatchReceiptItem sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.QuantityValidToDespatch - sageDocumentAdjustmentItem.Quantity;
        }

        /// <summary>
        /// Adds thisAdjustment onto the quantity already set. The ref value is not changed here, so
        /// the caller keeps the amount it passed.
        /// </summary>
        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, SOPDespatchReceiptItem sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            sageDocumentAdjustmentItem.Quantity += thisAdjustment;
        }

        /// <summary>
        /// Always reports DbKey.Null as the adjustment's key.
        /// </summary>
        protected override Sage.Common.Data.DbKey GetAdjustmentDbKey(SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            return DbKey.Null;
        }
    }
}
