/*
 * Fixes the generic document adjustment helper to sales orders. The Quaberia document is a
 * SalesOrder typed by SalesOrderType, and the Sage document is an SOPOrderReturn with
 * SOPDocumentTypeEnum and SOPOrderReturns. The adjustment and undo adjustment types stay open for
 * subclasses. Its one override supplies a SalesDocumentHelper as the document helper.
 */
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using System.Collections;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public abstract class GenericSalesDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> : GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType>
        where SageDocumentAdjustmentType : new()
        where SageDocumentAdjustmentCollectionItemType : IEnumerable
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : IEnumerable
    {
        public GenericSalesDocumentAdjustmentHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos) : base(log, truth, workflowId, amend, trackUndos)
        {
        }

        /// <summary>
        /// Builds the SalesDocumentHelper from the stored _log, _truth and _workflowId fields
        /// rather than from this method's parameters.
        /// </summary>
        protected override GenericDocumentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns> InstantiateDocumentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new SalesDocumentHelper(_log, _truth, _workflowId);
        }
    }
}
