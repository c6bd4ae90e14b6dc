/*
 * Fixes the purchase-order order, order type, return, document type enum and returns collection
 * types for the generic adjustment helper, and supplies a purchase document helper, so concrete
 * subclasses only choose the adjustment and undo types and their collection and item types.
 */
using Sage.Accounting.POP;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    /// <summary>
    /// Binds the generic adjustment helper to purchase orders, leaving only the adjustment and undo
    /// types open.
    /// </summary>
    public abstract class GenericPurchaseDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> : GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> 
        where SageDocumentAdjustmentType : new() 
        where SageDocumentAdjustmentCollectionItemType : System.Collections.IEnumerable 
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : System.Collections.IEnumerable
    {
        /// <summary>
        /// Passes every argument unchanged to the base constructor, since this class keeps no state
        /// of its own; the amend and trackUndos flags are handled only by the base.
        /// </summary>
        public GenericPurchaseDocumentAdjustmentHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos) : base(log, truth, workflowId, amend, trackUndos)
        {
        }

        /// <summary>
        /// The returned helper must carry the same five purchase-order type arguments that this
        /// class fixes in its base type list.
        /// </summary>
        protected override GenericDocumentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns> InstantiateDocumentHelper(ILog log, ITruth truth, string workflowId)
        {
            // Passes the stored fields; the constructor parameters carry the same values through
            // the base.
            return new PurchaseDocumentHelper(_log, _truth, _workflowId);
        }
    }
}
