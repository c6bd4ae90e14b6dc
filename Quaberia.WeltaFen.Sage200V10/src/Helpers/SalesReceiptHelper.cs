using Sage.Accounting.Common;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Stock;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using Sage.Common.Data;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Interfaces;


namespace WeltaFen.Sage200V10.Helpers {
    using System.Collections.Generic;

    /// <summary>
    /// Implements a helper for receipts.
    /// </summary>
    public class SalesReceiptHelper : BaseDespatchReceiptHelper<SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem> {

        /// <summary>
        /// Initialises a new instance of the <see cref="SalesReceiptHelper" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public SalesReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos) { }

        /// <inheritdoc />
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns,
            SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem,
            SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId) {
            // Undoing a receipt goes through an amend-receipt helper. Its trackUndos is false, so
            // the undo itself does not record undos of its own.
            return new AmendSalesReceiptHelper(log, truth, workflowId, false);
        }

        /// <inheritdoc />
        protected override string GetAdjustmentFriendlyName() {
            return "receipt";
        }

        /// <inheritdoc />
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // DoDespatches is false, so this adjustment handles receipts. The flags are set before
            // base.PreprocessAdjustment populates the items.
            sageDocumentAdjustment.DoDespatches = false;
            sageDocumentAdjustment.DoConfirmationOnly = false;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        /// <inheritdoc />
        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess) {
            // A null QtyToReceive counts as 0.
            return quaberiaItemToProcess.QtyToReceive.GetValueOrDefault();
        }

        /// <inheritdoc />
        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty) {
            quaberiaItemToProcess.QtyToReceive = qty;
        }
    }
}
