/*
 * Allocates stock to sales order lines by filling in the hooks of BaseAllocationHelper. It reads
 * each item's QtyToAllocate and treats a Sage line's OutstandingQuantity minus its current
 * Quantity as the room left to allocate. It applies an adjustment by adding it to the line's
 * Quantity. AmendAllocationHelper is its undo, so an allocation is reversed by unallocating.
 */
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AllocationHelper : BaseAllocationHelper
    {
        /// <summary>
        /// Passes false as the amend flag, which separates this helper from AmendAllocationHelper,
        /// and passes trackUndos through unchanged.
        /// </summary>
        public AllocationHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, false, trackUndos)
        {
        }

        /// <summary>
        /// The undo helper is built with undo tracking off, so undoing does not itself record
        /// further undos.
        /// </summary>
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine, SOPAllocationAdjustment, List<AllocationAdjustmentLine>, SOPAllocationAdjustmentLine> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new AmendAllocationHelper(log, truth, workflowId, false);
        }

        protected override void PreprocessAdjustmentItems(List<AllocationAdjustmentLine> sageAdjustmentItems)
        {
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "allocate";
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAllocate counts as zero.
            return quaberiaItemToProcess.QtyToAllocate.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAllocate = qty;
        }

        protected override decimal GetSageDocumentAdjustmentItemQuantityFromAdjustmentItem(SOPAllocationAdjustmentLine sageDocumentAdjustmentItem)
        {
            // Example: OutstandingQuantity 10 with 4 already allocated leaves 6 that can still be
            // allocated.
            return sageDocumentAdjustmentItem.OutstandingQuantity-sageDocumentAdjustmentItem.Quantity;
        }

        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, SOPAllocationAdjustmentLine sageDocumentAdjustmentItem, ref decimal thisAdjustment)
        {
            // Adds the amount and leaves thisAdjustment as it is. For example, 4 plus 3 gives an
            // allocated Quantity of 7.
            sageDocumentAdjustmentItem.Quantity += thisAdjustment;
        }
    }
}
