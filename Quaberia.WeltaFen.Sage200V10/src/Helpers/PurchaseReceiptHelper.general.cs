/*
 * Receives goods against purchase orders through POPReceiptReturnAdjustment. It switches on
 * DoGoodsReceived and DoConfirmOnReceipt before the base preprocessing runs. The requested
 * quantity comes from QtyToReceive. When an item has AllowOverReceipt set and asks for more than
 * the line offers, the item's over-receipt warning is registered as allowable and the full
 * requested quantity is applied. AmendPurchaseReceiptHelper acts as the undo.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.Exceptions;
using Sage.Accounting.POP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class PurchaseReceiptHelper : BaseReceiptReturnHelper
    {
        public PurchaseReceiptHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos)
        {
        }
        
        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new AmendPurchaseReceiptHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "receipt";
        }
                
        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // Both flags are set before the base call, so the base preprocessing runs with them in
            // place.
            sageDocumentAdjustment.DoGoodsReceived = true;
            sageDocumentAdjustment.DoConfirmOnReceipt = true;

            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }

        protected override Decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToReceive counts as zero.
            return quaberiaItemToProcess.QtyToReceive.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, Decimal qty)
        {
            quaberiaItemToProcess.QtyToReceive = qty;
        }
                
        protected override bool ValidateQuantity(Item quaberiaItemToProcess)
        {
            // True only when over-receipt is not allowed, so items that allow it are not held to
            // the available quantity.
            return (quaberiaItemToProcess.AllowOverReceipt == false);
        }

        protected override void UpdateSageAdjustmentItemQuantity(Item quaberiaItemToProcess, POPReceiptReturnItem sageDocumentAdjustmentItem, ref Decimal thisAdjustment)
        {
            // Example: QtyToReceive is 12 and thisAdjustment is 10 with AllowOverReceipt set. The
            // warning is allowed, thisAdjustment becomes 12, and the caller sees 12 through ref. A
            // request of 12 against 12 falls to the else branch.
            if (quaberiaItemToProcess.AllowOverReceipt && GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess) > thisAdjustment)
            {
                _log.Debug("AllowOverReceipt set to true and the quantity specified exceeds the quantity available to receive.", LogLevelEnum.Task);
                // Ex20655Exception is registered as an allowable warning for this item before its
                // quantity is raised past what is available.
                Sage.Accounting.Application.AllowableWarnings.Add(sageDocumentAdjustmentItem, typeof(Ex20655Exception));

                thisAdjustment = GetAdjustmentQuantityFromQuaberiaItem(quaberiaItemToProcess);
                base.UpdateSageAdjustmentItemQuantity(quaberiaItemToProcess, sageDocumentAdjustmentItem, ref thisAdjustment);
            }
            else
            {
                base.UpdateSageAdjustmentItemQuantity(quaberiaItemToProcess, sageDocumentAdjustmentItem, ref thisAdjustment);
            }
        }
    }
}
