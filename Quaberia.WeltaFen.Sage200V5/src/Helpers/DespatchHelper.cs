/*
 * Specialises the despatch/receipt helper for despatches. It sets the adjustment to perform
 * despatches rather than receipts or confirmation only. It reads and writes each item's requested
 * quantity through QtyToDespatch and names the operation "despatch". Undoing is delegated to an
 * AmendDespatchHelper.
 */
using Sage.Accounting.Common;
using Sage.Accounting.SOP;
using Sage.Accounting.SOP.Views;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class DespatchHelper : BaseDespatchReceiptHelper<SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem>
    {
        public DespatchHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        /// <summary>
        /// The undo helper is an AmendDespatchHelper built with trackUndos set to false.
        /// </summary>
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAmendDespatchAdjustment, List<SOPAmendDespatchItem>, SOPAmendDespatchItem, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new AmendDespatchHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "despatch";
        }

        /// <summary>
        /// Despatch mode is switched on before the base call sets the order range and populates the
        /// items, so the items are loaded with these flags in place.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DoDespatches = true;
            sageDocumentAdjustment.DoConfirmationOnly = false;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        /// <summary>
        /// A null QtyToDespatch counts as 0.
        /// </summary>
        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            return quaberiaItemToProcess.QtyToDespatch.GetValueOrDefault();
        }

        /// <summary>
        /// Writes the quantity back to QtyToDespatch, the same field read above.
        /// </summary>
        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToDespatch = qty;
        }
    }
}
