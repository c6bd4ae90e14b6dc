/*
 * Reduces the allocated quantities on sales order lines by filling in the unallocate-specific
 * steps of its BaseAllocationHelper base. The requested amount is read from, and written back to,
 * the item's QtyToAmendAllocate. Each Sage line's current allocated quantity is the most that can
 * be taken off it, and the new allocation is written onto that line. An undo is carried out by an
 * AllocationHelper, which adds the quantity back.
 */
using System.Collections.Generic;
using Sage.Accounting.SOP;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V5.Helpers
{
    /// <summary>
    /// Unallocates items on a SalesOrder
    /// </summary>
    public class AmendAllocationHelper : BaseAllocationHelper
    {
        /// <summary>
        /// The true flag sets the base to unallocate mode.
        /// </summary>
        public AmendAllocationHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, true, trackUndos)
        {
        }

        /// <summary>
        /// Returning the opposite helper lets allocation and unallocation reverse each other.
        /// </summary>
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine> InstantiateUndoAdjustmentHelper(ILog log,
            ITruth truth, string workflowId)
        {
            // The reversing helper is built with undo tracking off, so running an undo does not
            // record an undo of its own.
            return new AllocationHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "unallocate";
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A missing quantity counts as zero, so an item with no amend-allocate amount requests
            // no change.
            return quaberiaItemToProcess.QtyToAmendAllocate.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendAllocate = qty;
        }

        /// <summary>
        /// No more than the current allocation can be taken off.
        /// </summary>
        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(
            SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.AllocatedQuantity;
        }

        /// <summary>
        /// The change subtracts from the existing allocation. For example, 5 allocated minus 2
        /// gives 3.
        /// </summary>
        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SOPAllocationAdjustmentLine sageDocumentAdjustmentItem,
            ref decimal thisAdjustment)
        {
            sageDocumentAdjustmentItem.NewAllocatedQuantity = sageDocumentAdjustmentItem.AllocatedQuantity - thisAdjustment;
        }
    }
}
