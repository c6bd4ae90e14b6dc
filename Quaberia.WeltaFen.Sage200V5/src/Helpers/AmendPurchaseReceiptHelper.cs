/*
 * Specialises the shared amend receipt/return flow for purchase receipts. It reads and writes the
 * amount to amend on each Quaberia item through QtyToAmendReceive. Before the base preprocessing
 * runs, it turns on both goods-received and stock/misc item processing on the Sage adjustment. It
 * supplies a PurchaseReceiptHelper, created with its last argument false, as the helper used for
 * undo adjustments.
 */
using Sage.Accounting.POP;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class AmendPurchaseReceiptHelper : BaseAmendReceiptReturnHelper
    {
        public AmendPurchaseReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base (log, truth, workflowId, trackUndos)
        {
        }

        #region Overrides

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // The undo helper gets false as its final constructor argument, whatever trackUndos
            // value this helper was given.
            return new PurchaseReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend receipt";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Both flags are set before calling base, which then ties the adjustment to the order
            // and loads its items. AmendReturnHelper sets DoGoodsReceived to false here instead.
            sageDocumentAdjustment.DoGoodsReceived = true;
            sageDocumentAdjustment.DoStockMiscItems = true;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAmendReceive reads as 0.
            return quaberiaItemToProcess.QtyToAmendReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            // This writes back the same field that GetAdjustmentQuantityFromQuaberiaItem reads.
            quaberiaItemToProcess.QtyToAmendReceive = qty;
        }
        #endregion Overrides
    }
}
