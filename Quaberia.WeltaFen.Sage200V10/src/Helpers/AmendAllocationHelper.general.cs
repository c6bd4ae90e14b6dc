/*
 * Removes allocation from sales order lines and mirrors AllocationHelper. It passes true as the
 * amend flag and reads each item's QtyToAmendAllocate. The line's whole current Quantity is the
 * amount available to take away, and the adjustment is subtracted from it. AllocationHelper serves
 * as its undo.
 */
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AmendAllocationHelper : BaseAllocationHelper
    {
        public AmendAllocationHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, true, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // The undo re-allocates with undo tracking off, so the reversal is not itself tracked.
            return new AllocationHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "unallocate";
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAmendAllocate counts as zero.
            return quaberiaItemToProcess.QtyToAmendAllocate.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendAllocate = qty;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            // Everything currently allocated can be removed. For example, Quantity 4 allows up to
            // 4 to be unallocated.
            return sageDocumentAdjustmentItem.Quantity;
        }

        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, SOPAllocationAdjustmentLine sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Subtracts the amount, so allocating 7 and unallocating 3 leaves 4 allocated.
            sageDocumentAdjustmentItem.Quantity -= thisAdjustment;
        }
    }
}
