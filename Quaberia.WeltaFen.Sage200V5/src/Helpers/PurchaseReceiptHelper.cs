/*
 * Books goods received against a Sage purchase order. Preprocessing switches on goods received and
 * stocking of miscellaneous items, then hands over to the base receipt/return helper. When an item
 * allows over-receipt, ValidateQuantity returns false. The item's full requested quantity is then
 * booked even if it is more than the amount offered, and the Sage over-receipt warning is let
 * through. An AmendPurchaseReceiptHelper is the undo helper.
 */
using Sage.Accounting.AccountingOptions;
using Sage.Accounting.Exceptions;
using Sage.Accounting.POP;
using Quaberia.Common;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class PurchaseReceiptHelper : BaseReceiptReturnHelper
    {
        public PurchaseReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos) : base(log, truth, workflowId, trackUndos)
        {
        }

        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem> InstantiateUndoAdjustmentHelper(
            ILog log, ITruth truth, string workflowId)
        {
            return new AmendPurchaseReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "receipt";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Both flags are set before the base call, so the base works on the adjustment after
            // these settings are in place.
            sageDocumentAdjustment.DoGoodsReceived = true;
            sageDocumentAdjustment.DoStockMiscItems = true;
            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment); //this must be called last
        }

        protected override decimal GetAdjustmentQuantityFromQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // A null QtyToReceive counts as zero.
            return quaberiaItemToProcess.QtyToReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(WeltaFen.Objects.Item quaberiaItemToProcess, decimal qty)
        {
            quaberiaItemToProcess.QtyToReceive = qty;
        }

        protected override bool ValidateQuantity(WeltaFen.Objects.Item quaberiaItemToProcess)
        {
            // Returns false when over-receipt is allowed and true otherwise.
            return !quaberiaItemToProcess.AllowOverReceipt;
        }

        protected override void UpdateSageAdjustmentItemQuantity(WeltaFen.Objects.Item quaberiaItemToProcess, POPReceiptReturnItem sageDocumentAdjustmentItem,
            ref decimal thisAdjustment)
        {
            // Used only when over-receipt is allowed and the requested quantity is larger than
            // thisAdjustment. Ex20655Exception is registered as allowable, and thisAdjustment is
            // raised to the full request before the base applies it. Because thisAdjustment is
            // passed by ref, the caller also sees the raised value, e.g. a request of 12 against
            // 10 offered makes thisAdjustment 12.
            if (quaberiaItemToProcess.AllowOverReceipt && this.GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess) > thisAdjustment)
            {
                _log.Debug("AllowOverReceipt set to true and the quantity specified exceeds the quantity available to receive.", LogLevelEnum.Task);
                Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20655Exception));
                thisAdjustment = this.GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess);
                base.UpdateSageAdjustmentItemQuantity(quaberiaItemToProcess, sageDocumentAdjustmentItem, ref thisAdjustment);
                return;
            }
            // In every other case the offered quantity is passed to the base unchanged.
            base.UpdateSageAdjustmentItemQuantity(quaberiaItemToProcess, sageDocumentAdjustmentItem, ref thisAdjustment);
        }
    }
}
