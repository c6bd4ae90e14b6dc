using Sage.Accounting.SOP;
using System.Collections.Generic;
using Sage.Common.Data;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Implements a helper for despatches.
    /// </summary>
    public class DespatchHelper : BaseDespatchReceiptHelper<SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="DespatchHelper" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        /// <param name="trackUndos">A value indicating whether this helper is to track undo operations.</param>
        public DespatchHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos) { }

        /// <inheritdoc />
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns,
            SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem,
            SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId) {
            // Undoing a despatch goes through an amend-despatch helper. Its trackUndos is false,
            // so the undo itself does not record undos of its own.
            return new AmendDespatchHelper(log, truth, workflowId, false);
        }

        /// <inheritdoc />
        protected override string GetAdjustmentFriendlyName() {
            return "despatch";
        }

        /// <inheritdoc />
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment) {
            // These flags are set before base.PreprocessAdjustment runs, so the items it populates
            // are despatches that are actually carried out and not just confirmations.
            sageDocumentAdjustment.DoDespatches = true;
            sageDocumentAdjustment.DoConfirmationOnly = false;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        /// <inheritdoc />
        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess) {
            // A null QtyToDespatch counts as 0.
            return quaberiaItemToProcess.QtyToDespatch.GetValueOrDefault();
        }

        /// <inheritdoc />
        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty) {
            quaberiaItemToProcess.QtyToDespatch = qty;
        }
    }
}
