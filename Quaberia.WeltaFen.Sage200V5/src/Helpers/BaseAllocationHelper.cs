/*
 * Adapts a Sage SOP allocation adjustment to the generic sales adjustment helper by supplying the
 * hooks that the base class calls. The same three types serve as both the adjustment and its undo
 * adjustment. The adjustment is narrowed to one order by setting both order-number bounds to that
 * document's number, and then manual orders and manual allocations are populated on it. Its items
 * are the allocation lines nested under each manual line; they are flattened into one list and
 * counted the same way. The whole adjustment is posted through PostAllocationAdjustmentLines,
 * while single lines are posted, discarded and disposed one at a time.
 */
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class BaseAllocationHelper : GenericSalesDocumentAdjustmentHelper<SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine>
    {
        public BaseAllocationHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos)
            : base(log, truth, workflowId, amend, trackUndos)
        {
        }

        /// <summary>
        /// Both bounds get the same document number, so the range covers only this order. The range
        /// must be set before PopulateManualOrders runs so that the call sees it.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAllocationAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.OrderNumberFrom = sageDocument.DocumentNo;
            sageDocumentAdjustment.OrderNumberTo = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateManualOrders();
        }

        /// <summary>
        /// Fills the manual allocations on the adjustment whose order range and manual orders were
        /// set up in PreprocessAdjustment.
        /// </summary>
        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAllocationAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.PopulateManualAllocations();
        }

        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        /// <summary>
        /// Sums the allocation lines across all manual lines, which matches the flattened list
        /// built in GetSageDocumentAdjustmentItemsFromAdjustment. For example, manual lines holding
        /// 3 and 0 lines give 3, and no manual lines give 0.
        /// </summary>
        protected override int GetAdjustmentItemCountFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            int count = 0;
            foreach (AllocationManualLine manualLine in sageDocumentAdjustment.ManualLines)
                count += manualLine.AllocationAdjustmentLines.Count;
            return count;
        }

        /// <summary>
        /// Posts the allocation lines through the adjustment as a whole.
        /// </summary>
        protected override void PostAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.PostAllocationAdjustmentLines();
        }

        protected override void DiscardAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            // Do nothing
        }

        protected override void CleanupAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.Dispose();
        }

        /// <summary>
        /// A new list is built on each call, in manual-line order and then line order. Adding or
        /// removing entries in it leaves ManualLines unchanged.
        /// </summary>
        protected override List<AllocationAdjustmentLine> GetSageDocumentAdjustmentItemsFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            List<AllocationAdjustmentLine> lines = new List<AllocationAdjustmentLine>();
            foreach (AllocationManualLine manualLine in sageDocumentAdjustment.ManualLines)
            {
                foreach (AllocationAdjustmentLine allocationLine in manualLine.AllocationAdjustmentLines)
                {
                    lines.Add(allocationLine);
                }
            }
            return lines;
        }

        protected override void PreprocessAdjustmentItems(List<AllocationAdjustmentLine> sageAdjustmentItemEnumerator)
        {

        }

        protected override void PostAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Post();
        }

        protected override void DiscardAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        protected override void CleanupAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            sageDocumentAdjustmentItem.Dispose();
        }

        /// <summary>
        /// Exposes the stock traceable adjustment carried by the allocation line.
        /// </summary>
        protected override Sage.Accounting.Stock.TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        /// <summary>
        /// The item is keyed by the ID of the standard item line it allocates against.
        /// </summary>
        protected override Sage.Common.Data.DbKey GetSageItemLineDbKeyFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.StandardItemLineID;
        }

        protected override string GetSageItemLineSkuFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        /// <summary>
        /// Reads the print sequence through the line's StandardItemLine, so that line must be set.
        /// </summary>
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.StandardItemLine.PrintSequenceNumber;
        }

        /// <summary>
        /// Always reports DbKey.Null as the adjustment's key.
        /// </summary>
        protected override Sage.Common.Data.DbKey GetAdjustmentDbKey(SOPAllocationAdjustment sageDocumentAdjustment)
        {
            return Sage.Common.Data.DbKey.Null;
        }
    }
}
