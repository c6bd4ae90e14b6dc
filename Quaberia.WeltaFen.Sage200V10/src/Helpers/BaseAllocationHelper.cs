/*
 * Adapts Sage sales allocation adjustments to the generic sales-document adjustment pipeline. The
 * same allocation adjustment types serve as both the forward adjustment and its undo. The
 * overrides narrow the adjustment to one order, fill its manual orders and allocations, and
 * flatten the allocation lines under each manual line into one list for item-level work. Posting
 * happens on the whole adjustment through PostAllocationAdjustmentLines and on single lines
 * through Post. The adjustment and its lines are each disposed in their own cleanup hook, and the
 * adjustment reports no database key.
 */
namespace WeltaFen.Sage200V10.Helpers {
    using System.Collections.Generic;
    using Sage.Accounting.Common;
    using Sage.Accounting.Exceptions.Common;
    using Sage.Accounting.Stock;
    using Sage.Accounting.SOP;
    using Sage.Common.Data;
    using WeltaFen.Objects;
    using Quaberia.Core;
    using Quaberia.Core.Interfaces;
  

    /// <summary>
    /// Base helper for allocation.
    /// </summary>
    public abstract class BaseAllocationHelper : GenericSalesDocumentAdjustmentHelper<SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine,
        SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine> {
    
        /// <summary>
        /// Initialises a new instance of the <see cref="BaseAllocationHelper" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="amend">A value indicating whether this helper amends existing adjustments.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public BaseAllocationHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos)
            : base(log, truth, workflowId, amend, trackUndos) { }

        /// <inheritdoc />
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAllocationAdjustment sageDocumentAdjustment) {
            // Both ends of the order-number range are set to the one Sage document number, so the
            // range covers exactly that order before manual orders are populated.
            sageDocumentAdjustment.OrderNumberFrom = sageDocument.DocumentNo;
            sageDocumentAdjustment.OrderNumberTo = sageDocument.DocumentNo;
            sageDocumentAdjustment.PopulateManualOrders();
        }

        /// <inheritdoc />
        protected override void PopulateAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPAllocationAdjustment sageDocumentAdjustment) {
            // Fills the manual allocations for the order range chosen in PreprocessAdjustment.
            sageDocumentAdjustment.PopulateManualAllocations();
        }

        /// <inheritdoc />
        protected override LockingCoordinator GetLockingCoordinatorFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
            return sageDocumentAdjustment.LockingCoordinator;
        }

        /// <inheritdoc />
        protected override int GetAdjustmentItemCountFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
            // Counts allocation adjustment lines across every manual line, not the manual lines
            // themselves. For example, two manual lines holding 3 and 1 allocation lines give 4,
            // the same number of entries that GetSageDocumentAdjustmentItemsFromAdjustment
            // returns.
            int count = 0;
            foreach (AllocationManualLine manualLine in sageDocumentAdjustment.ManualLines) {
                count += manualLine.AllocationAdjustmentLines.Count;
            }

            return count;
        }

        /// <inheritdoc />
        protected override void PostAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
            // Posts the allocation lines in one call for the whole adjustment, while
            // PostAdjustmentItem posts a single line.
            sageDocumentAdjustment.PostAllocationAdjustmentLines();
        }

        /// <inheritdoc />
        protected override void DiscardAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
        }

        /// <inheritdoc />
        protected override void CleanupAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
            // Disposes the Sage adjustment, so it must not be used after cleanup.
            sageDocumentAdjustment.Dispose();
        }

        /// <inheritdoc />
        protected override List<AllocationAdjustmentLine> GetSageDocumentAdjustmentItemsFromAdjustment(SOPAllocationAdjustment sageDocumentAdjustment) {
            // A new list is built on each call. It holds the lines of the first manual line, then
            // the next, keeping each manual line's own order, and it is empty when there are no
            // manual lines.
            List<AllocationAdjustmentLine> lines = new List<AllocationAdjustmentLine>();

            foreach (AllocationManualLine manualLine in sageDocumentAdjustment.ManualLines) {
                foreach (AllocationAdjustmentLine line in manualLine.AllocationAdjustmentLines) {
                    lines.Add(line);
                }
            }

            return lines;
        }

        /// <inheritdoc />
        protected override void PreprocessAdjustmentItems(List<AllocationAdjustmentLine> sageAdjustmentItemEnumerator) {
        }

        /// <inheritdoc />
        protected override void PostAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            // Posts this one allocation line on its own.
            sageDocumentAdjustmentItem.Post();
        }

        /// <inheritdoc />
        protected override void DiscardAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            // Drops unsaved changes on this line only.
            sageDocumentAdjustmentItem.DiscardChanges();
        }

        /// <inheritdoc />
        protected override void CleanupAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            sageDocumentAdjustmentItem.Dispose();
        }

        /// <inheritdoc />
        protected override TraceableAdjustment GetTraceableAdjustmentFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.TraceableAdjustment;
        }

        /// <inheritdoc />
        protected override DbKey GetSageItemLineDbKeyFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            // The order line is identified by StandardItemLineID, the key of the standard item
            // line the allocation belongs to.
            return sageDocumentAdjustmentItem.StandardItemLineID;
        }

        /// <inheritdoc />
        protected override string GetSageItemLineSkuFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            return sageDocumentAdjustmentItem.ItemCode;
        }

        /// <inheritdoc />
        protected override int GetSageItemLinePrintSequenceNumberFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem) {
            // Read through the StandardItemLine object, which therefore has to be loaded for the
            // line.
            return sageDocumentAdjustmentItem.StandardItemLine.PrintSequenceNumber;
        }

        /// <inheritdoc />
        protected override DbKey GetAdjustmentDbKey(SOPAllocationAdjustment sageDocumentAdjustment) {
            // The allocation adjustment exposes no key of its own, so DbKey.Null is returned.
            return DbKey.Null;
        }
    }
}
