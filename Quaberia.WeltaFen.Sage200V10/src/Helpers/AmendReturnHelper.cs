/*
 * Amends returns already recorded against a purchase order, using the shared amend steps in the
 * base helper. It differs from the receipt variant in three ways: it turns goods-received off, it
 * reads and writes the item's amend-return quantity, and it reverses itself through a return
 * helper built without undo tracking.
 */
using Sage.Accounting.POP;
using Sage.Common.Collections.Generic;
using System.Collections.Generic;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class AmendReturnHelper : BaseAmendReceiptReturnHelper
    {
        public AmendReturnHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem> InstantiateUndoAdjustmentHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId)
        {
            // The reversing helper gets false for undo tracking, so undoing an amended return
            // records no undo of its own.
            return new ReturnHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "amend return";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPAmendReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Goods-received stays off for returns while confirm-on-receipt stays on, and both are
            // set before the base call fills the lines.
            sageDocumentAdjustment.DoGoodsReceived = false;
            sageDocumentAdjustment.DoConfirmOnReceipt = true;

            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null amend quantity reads as zero.
            return quaberiaItemToProcess.QtyToAmendReturn.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToAmendReturn = qty;
        }
    }
}
