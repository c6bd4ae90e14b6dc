/*
 * Maps between a Quaberia PurchaseOrder and a Sage POPOrderReturn. It names the identifying and
 * numbering fields on each side. It converts the Quaberia order type into a Sage document type. It
 * also gets and sets the order's item collection and type, and reports the Sage document's status
 * and line count. It takes a concurrency lock on the Sage document before changes are made.
 */
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.POP;
using Sage.Common.Data;
using Quaberia.Core.Interfaces;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V10.Helpers
{
    public class PurchaseDocumentHelper : GenericDocumentHelper<PurchaseOrder, PurchaseOrderType, POPOrderReturn, POPDocumentTypeEnum, POPOrderReturns>
    {
        public PurchaseDocumentHelper(ILog log, ITruth truth, string workflowId)
            : base(log, truth, workflowId)
        {
        }

        protected override string GetSageDocumentIdFieldName()
        {
            // The Sage field holding the document's key shares its name with the POPOrderReturn
            // type.
            return "POPOrderReturn";
        }

        protected override string GetSageDocumentNumberFieldName()
        {
            return "DocumentNo";
        }

        protected override string GetSageExternalDocumentNumberFieldName()
        {
            // The supplier's own reference on the Sage document is matched against the Quaberia
            // SupplierOrderNumber below.
            return "SupplierDocumentNo";
        }

        protected override string GetSageDocumentTypeFieldName()
        {
            return "DocumentType";
        }

        protected override string GetDocumentNumberFromQuaberiaDocument(PurchaseOrder quaberiaDocumentType)
        {
            return quaberiaDocumentType.PurchaseOrderNumber;
        }

        protected override string GetExternalDocumentNumberFromQuaberiaDocument(PurchaseOrder quaberiaDocumentType)
        {
            return quaberiaDocumentType.SupplierOrderNumber;
        }

        public override PurchaseOrderType GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(PurchaseOrder quaberiaDocument)
        {
            return quaberiaDocument.PurchaseOrderType;
        }

        protected override POPDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(PurchaseOrderType quaberiaDocumentType)
        {
            // PopInvoice and PopQuote map to Order, and any other value maps to Return. For
            // example, PopQuote gives Order.
            return quaberiaDocumentType == PurchaseOrderType.PopInvoice || quaberiaDocumentType == PurchaseOrderType.PopQuote ? POPDocumentTypeEnum.Order : POPDocumentTypeEnum.Return;
        }

        public override DbKey GetSageDocumentIdFromSageDocument(POPOrderReturn sageDocument)
        {
            return sageDocument.POPOrderReturn;
        }

        protected override string GetDocumentNumberFieldName()
        {
            return "PurchaseOrderNumber";
        }

        protected override string GetExternalDocumentNumberFieldName()
        {
            return "SupplierOrderNumber";
        }

        public override ItemCollection GetQuaberiaItemsFromQuaberiaDocument(PurchaseOrder quaberiaDocument)
        {
            return quaberiaDocument.PurchaseOrderItems;
        }

        public override void SetQuaberiaItemsOnQuaberiaDocument(PurchaseOrder quaberiaDocument, ItemCollection items)
        {
            quaberiaDocument.PurchaseOrderItems = items;
        }

        public override void SetQuaberiaDocumentTypeOnQuaberiaDocument(PurchaseOrder quaberiaDocument, PurchaseOrderType quaberiaDocumentType)
        {
            quaberiaDocument.PurchaseOrderType = quaberiaDocumentType;
        }

        public override void CreateConcurrencyLock(LockingCoordinator lockingCoordinator, POPOrderReturn sageDocument)
        {
            ConcurrencyLockKey lockKey;
            ConcurrencyLock   purchaseOrderLock;

            // Specify the lock key (purchase order to lock on)
            lockKey = new ConcurrencyLockKey("POPOrder", sageDocument.POPOrderReturn.ToString());

            //  Next specify the concurrency check definition object (Some fields in PurchaseOrder concurrency class record)
            purchaseOrderLock = lockingCoordinator.CreateConcurrencyLock(lockKey);

            //  What fields do we actually want to check? No point specifying fields that we don't need to check.
            purchaseOrderLock.AddFieldValue(sageDocument.DocumentNo);
            // The date is added as a short-date string, so its text follows the current culture.
            purchaseOrderLock.AddFieldValue(sageDocument.DocumentDate.ToShortDateString());
            purchaseOrderLock.AddFieldValue(sageDocument.Supplier.Reference);
            purchaseOrderLock.AddFieldValue(sageDocument.Supplier.Name);
            // Five values are recorded in total: number, date, supplier reference, supplier name
            // and gross total.
            purchaseOrderLock.AddFieldValue(sageDocument.TotalGrossValue.ToString());

            // Runs only after every field value has been added, so the lock covers all five.
            lockingCoordinator.Lock();
        }

        public override DocumentStatusEnum GetSageDocumentStatus(POPOrderReturn sageDocument)
        {
            return sageDocument.DocumentStatus;
        }

        public override int GetSageDocumentLineCount(POPOrderReturn sageDocument)
        {
            // A null document or a null Lines collection gives 0 rather than throwing.
            return (sageDocument != null && sageDocument.Lines != null ? sageDocument.Lines.Count : 0);
        }
    }
}
