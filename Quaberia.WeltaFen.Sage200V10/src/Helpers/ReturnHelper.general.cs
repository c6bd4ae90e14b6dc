/*
 * Returns goods on purchase documents through the same POPReceiptReturnAdjustment the receipt
 * helper uses. DoGoodsReceived is set to false, while confirm-on-receipt stays on. The quantity
 * comes from QtyToReturn. It has no over-quantity handling of its own. AmendReturnHelper acts as
 * the undo, with undo tracking off.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.Accounting.POP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class ReturnHelper : BaseReceiptReturnHelper
    {
        public ReturnHelper(ILog log, ITruth truth, string workflowId, bool trackUndos)
            : base(log, truth, workflowId, trackUndos)
        {
        }
        
        protected override GenericDocumentAdjustmentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns, POPAmendReceiptReturnAdjustment, POPAmendReceiptReturnItems, POPAmendReceiptReturnItem, POPReceiptReturnAdjustment, POPReceiptReturnItems, POPReceiptReturnItem> InstantiateUndoAdjustmentHelper(ILog log, ITruth truth, string workflowId)
        {
            return new AmendReturnHelper(log, truth, workflowId, false);
        }

        protected override string GetAdjustmentFriendlyName()
        {
            return "return";
        }

        protected override void PreprocessAdjustment(PurchaseOrder quaberiaDocument, POPOrderReturn sageDocument, POPReceiptReturnAdjustment sageDocumentAdjustment)
        {
            // DoGoodsReceived false is the setting that separates a return from
            // PurchaseReceiptHelper, which sets it true. Both flags are set before the base
            // preprocessing.
            sageDocumentAdjustment.DoGoodsReceived = false;
            sageDocumentAdjustment.DoConfirmOnReceipt = true;

            base.PreprocessAdjustment(quaberiaDocument, sageDocument, sageDocumentAdjustment);
        }
        
        protected override Decimal GetAdjustmentQuantityFromQuaberiaItem(Item quaberiaItemToProcess)
        {
            // A null QtyToReturn counts as zero, so that item has nothing to return.
            return quaberiaItemToProcess.QtyToReturn.GetValueOrDefault();
        }

        protected override void SetAdjustmentQuantityOnQuaberiaItem(Item quaberiaItemToProcess, Decimal qty)
        {
            quaberiaItemToProcess.QtyToReturn = qty;
        }
    }
}
