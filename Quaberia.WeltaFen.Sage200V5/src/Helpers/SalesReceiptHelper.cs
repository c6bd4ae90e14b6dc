/*
 * Specialises the despatch/receipt helper for receipts. It sets the adjustment to neither despatch
 * nor confirm only, and it reads and writes each item's requested quantity through QtyToReceive.
 * The operation is named "receipt". Undoing is delegated to an AmendSalesReceiptHelper.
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
    public class SalesReceiptHelper : BaseDespatchReceiptHelper<SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem>
    {
        public SalesReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        /// <summary>
        /// The undo helper is an AmendSalesReceiptHelper built with trackUndos set to false.
        /// </summary>
        protected override GenericDocumentAdjustmentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns, SOPAmendReceiptAdjustment, List<SOPAmendReceiptItem>, SOPAmendReceiptItem, SOPDespatchReceiptAdjustment, SOPDespatchReceiptItems, SOPDespatchReceiptItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new AmendSalesReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "receipt";
        }

        /// <summary>
        /// DoDespatches is false here, which sets the adjustment to receipt mode. The flags are set
        /// before the base call sets the order range and populates the items.
        /// </summary>
        protected override void PreprocessAdjustment(SalesOrder quaberiaDocument, SOPOrderReturn sageDocument, SOPDespatchReceiptAdjustment sageDocumentAdjustment)
        {
            sageDocumentAdjustment.DoDespatches = false;
            sageDocumentAdjustment.DoConfirmationOnly = false;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        /// <summary>
        /// A null QtyToReceive counts as 0.
        /// </summary>
        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            return quaberiaItemToProcess.QtyToReceive.GetValueOrDefault();
        }

        /// <summary>
        /// Writes the quantity back to QtyToReceive, the same field read above.
        /// </summary>
        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToReceive = qty;
        }
    }
}
