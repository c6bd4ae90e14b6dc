/*
 * Specialises the shared amend receipt/return flow for purchase returns. It reads and writes the
 * amount to amend on each Quaberia item through QtyToAmendReturn. It leaves goods-received
 * processing off but turns stock/misc item processing on before the base preprocessing runs. It
 * supplies a ReturnHelper, created with its last argument false, as the helper used for undo
 * adjustments.
 */
using Sage.Accounting.POP;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class AmendReturnHelper : BaseAmendReceiptReturnHelper
    {
        public AmendReturnHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        #region Overrides

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            // The undo helper gets false as its final constructor argument, whatever trackUndos
            // value this helper was given.
            return new ReturnHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend return";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // DoGoodsReceived is false for returns, while AmendPurchaseReceiptHelper sets it true.
            // Both flags must be set before base loads the items.
            sageDocumentAdjustment.DoGoodsReceived = false;
            sageDocumentAdjustment.DoStockMiscItems = true;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToAmendReturn reads as 0.
            return quaberiaItemToProcess.QtyToAmendReturn.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            // This writes back the same field that GetAdjustmentQuantityFromQuaberiaItem reads.
            quaberiaItemToProcess.QtyToAmendReturn = qty;
        }
        #endregion Overrides
    }
}
