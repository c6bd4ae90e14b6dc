/*
 * Books purchase returns against a Sage POP document with the shared receipt/return logic. Its
 * differences from the receipt helper: goods received is switched off (stock miscellaneous items
 * stays on), and quantities are read from and written to QtyToReturn. An AmendReturnHelper serves
 * as the undo.
 */
using Sage.Accounting.POP;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class ReturnHelper : BaseReceiptReturnHelper
    {
        public ReturnHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem> InstantiateUndoAdjustmentHelper(
            ILog log, ITruth truth, string workflowId)
        {
            // The undo helper gets false for its last argument whatever this helper's trackUndos
            // was.
            return new AmendReturnHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "return";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Unlike a receipt, goods received is false here. Both flags are set before the base
            // call.
            sageDocumentAdjustment.DoGoodsReceived = false;
            sageDocumentAdjustment.DoStockMiscItems = true;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment); //this must be called last
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A null QtyToReturn counts as zero.
            return quaberiaItemToProcess.QtyToReturn.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToReturn = qty;
        }
    }
}
