/*
 * Supplies the allocation-specific steps of a sales order adjustment to BaseAllocationHelper. The
 * requested quantity is read from and written back to the item's QtyToAllocate. The quantity
 * available on each Sage allocation line is its OutstandingQuantity. A line's new allocated
 * quantity is its current allocation plus the adjustment. An AmendAllocationHelper is created as
 * the undo helper.
 */
using System.Collections.Generic;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;
using Sage.Accounting.Common;

namespace WeltaFen.Sage200V5.Helpers
{
    /// <summary>
    /// Allocates items on a SalesOrder
    /// </summary>
    public class AllocationHelper : BaseAllocationHelper
    {
        /// <summary>
        /// trackUndos is forwarded, but the fourth base argument is always false for this helper.
        /// </summary>
        public AllocationHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, false, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine> InstantiateUndoAdjustmentHelper(ILog log,
            ITruth truth, string workflowId)
        {
            // The undo helper is given false for its last constructor argument, whatever this
            // helper's own trackUndos value was.
            return new AmendAllocationHelper(log, truth, workflowId, false);
        }

        /// <summary>
        /// The allocation lines need no preparation, so the list is left as it is.
        /// </summary>
        protected override void PreprocessAdjustmentItems(List<AllocationAdjustmentLine> sageAdjustmentItems)
        {
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "allocate";
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A null QtyToAllocate counts as zero.
            return quaberiaItemToProcess.QtyToAllocate.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAllocate = qty;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(
            SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            return sageDocumentAdjustmentItem.OutstandingQuantity;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, SOPAllocationAdjustmentLine sageDocumentAdjustmentItem,
            ref decimal thisAdjustment)
        {
            // The adjustment is added to the existing allocation and thisAdjustment is not
            // changed, e.g. AllocatedQuantity 3 and thisAdjustment 2 give NewAllocatedQuantity 5.
            sageDocumentAdjustmentItem.NewAllocatedQuantity = sageDocumentAdjustmentItem.AllocatedQuantity + thisAdjustment;
        }
    }
}
