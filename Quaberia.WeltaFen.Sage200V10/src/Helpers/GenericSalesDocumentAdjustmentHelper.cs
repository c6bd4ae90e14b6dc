using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Stock;
using Sage.Accounting.SOP;
using Sage.Common.Data;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Generic document helper for sales documents.
    /// </summary>
    public abstract class GenericSalesDocumentAdjustmentHelper<SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType,
        SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType> :
        GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum,  SOPOrderReturns, SageDocumentAdjustmentType,
        SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType>
        where SageDocumentAdjustmentType : new()
        where SageDocumentAdjustmentCollectionItemType : System.Collections.IEnumerable
        where SageDocumentUndoAdjustmentType : new()
        where SageDocumentUndoAdjustmentCollectionItemType : System.Collections.IEnumerable {

        /// <summary>
        /// Initialises a new instance of the <see cref="GenericSalesDocumentAdjustmentHelper{SageDocumentAdjustmentType, SageDocumentAdjustmentCollectionItemType, SageDocumentAdjustmentItemType, SageDocumentUndoAdjustmentType, SageDocumentUndoAdjustmentCollectionItemType, SageDocumentUndoAdjustmentItemType}" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public GenericSalesDocumentAdjustmentHelper(ILog log, ITruth truth, string workflowId, bool amend, bool trackUndos)
            : base(log, truth, workflowId, amend, trackUndos) { }

        /// <inheritdoc />
        protected override GenericDocumentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns> InstantiateDocumentHelper(ILog log, ITruth truth, string workflowId) {
            // The constructor parameters are ignored here, and the helper's own log, truth and
            // workflow id fields are used in their place.
            return new SalesDocumentHelper(this._log, this._truth, this._workflowId);
        }
    }
}
