/*
 * Amends receipts already recorded against a purchase order, using the shared amend steps in the
 * base helper and supplying only what differs from amending a return. The quantity to take off
 * each line comes from the item's amend-receive quantity. A purchase receipt helper built without
 * undo tracking of its own reverses the amendment.
 */
using Sage.Accounting.POP;
using Sage.Common.Collections.Generic;
using System.Collections.Generic;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AmendPurchaseReceiptHelper : BaseAmendReceiptReturnHelper
    {
        public AmendPurchaseReceiptHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem> InstantiateUndoAdjustmentHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId)
        {
            // Passes false for undo tracking, so the reversing helper is built without tracking
            // undos itself.
            return new PurchaseReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend receipt";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Both flags are set before the base call fills the receipt lines; the return variant
            // differs only by leaving goods-received off.
            sageDocumentAdjustment.DoGoodsReceived = true;
            sageDocumentAdjustment.DoConfirmOnReceipt = true;

            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null amend quantity reads as zero.
            return quaberiaItemToProcess.QtyToAmendReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendReceive = qty;
        }
    }
}
