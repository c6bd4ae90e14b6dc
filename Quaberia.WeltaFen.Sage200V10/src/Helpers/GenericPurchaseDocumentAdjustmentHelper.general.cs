/*
 * Fixes the generic adjustment helper's document types to the purchase side: PurchaseOrder,
 * PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum and POPOrderReturns. The adjustment and
 * undo types stay open for subclasses to choose. Both adjustment types need a parameterless
 * constructor, and both item collection types must be enumerable. PurchaseDocumentHelper is
 * supplied as the document helper.
 */
using System.Collections;
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.POP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public abstract class GenericPurchaseDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType>
        : GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType>
        where SageDocumentAdjustmentType : new()
        where SageDocumentAdjustmentCollectionItemType : IEnumerable
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : IEnumerable
    {
        /// <summary>
        /// Passes the amend flag and trackUndos to the base class unchanged. Subclasses choose the
        /// amend value.
        /// </summary>
        public GenericPurchaseDocumentAdjustmentHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos)
            : base(log, truth, workflowId, amend, trackUndos)
        {
        }

        protected override GenericDocumentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns> InstantiateDocumentHelper(ILog log, ITruth truth, string workflowId)
        {
            // Creates a new PurchaseDocumentHelper on every call.
            return new PurchaseDocumentHelper(_log, _truth, _workflowId);
        }
    }
}
