/*
 * Connects a Quaberia purchase order to a Sage POP order or return for the generic document
 * helper. It supplies the Sage field names for the document id, number, supplier number and type.
 * It reads and writes the Quaberia order number, supplier order number, type and items. Quaberia
 * purchase order types are mapped onto the two Sage POP document types. Before a document is
 * locked, a concurrency lock is built from its id and a fixed set of header values.
 */
using Sage.Accounting.AccountingOptions;
using Sage.Accounting.Common;
using Sage.Accounting.Commercials;
using Sage.Accounting.Currencies;
using Sage.Accounting.Financials;
using Sage.Accounting.ModuleManager;
using Sage.Accounting.POP;
using Sage.Common.Data;
using Sage.Utils.Data;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class PurchaseDocumentHelper : GenericDocumentHelper<WeltaFen.Objects.PurchaseOrder, PurchaseOrderType, POPOrderReturn,
        POPDocumentTypeEnum, POPOrderReturns>
    {
        public PurchaseDocumentHelper(ILog log, ITruth truth, string workflowId)
            : base(log, truth, workflowId)
        {
        }

        protected override string GetSageDocumentIdFieldName()
        {
            // Sage field names that match the properties read elsewhere in this class:
            // POPOrderReturn for the id and DocumentNo for the number.
            return "POPOrderReturn";
        }

        protected override string GetSageDocumentNumberFieldName()
        {
            return "DocumentNo";
        }

        protected override string GetSageExternalDocumentNumberFieldName()
        {
            // The supplier's document number is the external number, paired with
            // SupplierOrderNumber on the Quaberia side.
            return "SupplierDocumentNo";
        }

        protected override string GetSageDocumentTypeFieldName()
        {
            return "DocumentType";
        }

        protected override string GetDocumentNumberFromQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocumentType)
        {
            return quaberiaDocumentType.PurchaseOrderNumber;
        }

        protected override string GetExternalDocumentNumberFromQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocumentType)
        {
            return quaberiaDocumentType.SupplierOrderNumber;
        }

        public override PurchaseOrderType GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocument)
        {
            return quaberiaDocument.PurchaseOrderType;
        }

        /// <summary>
        /// Only PopInvoice and PopQuote become a Sage order; every other value, including any not
        /// named here, becomes a return.
        /// </summary>
        protected override POPDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(
            PurchaseOrderType quaberiaDocumentType)
        {
            if (quaberiaDocumentType == PurchaseOrderType.PopInvoice || quaberiaDocumentType == PurchaseOrderType.PopQuote)
            {
                return POPDocumentTypeEnum.EnumPOPDocumentTypeOrder;
            }

            return POPDocumentTypeEnum.EnumPOPDocumentTypeReturn;
        }

        public override DbKey GetSageDocumentIdFromSageDocument(POPOrderReturn sageDocument)
        {
            return sageDocument.POPOrderReturn;
        }

        /// <summary>
        /// Quaberia property names that match the values returned by the two getters above.
        /// </summary>
        protected override string GetDocumentNumberFieldName()
        {
            return "PurchaseOrderNumber";
        }

        protected override string GetExternalDocumentNumberFieldName()
        {
            return "SupplierOrderNumber";
        }

        public override ItemCollection GetQuaberiaItemsFromQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocument)
        {
            return quaberiaDocument.PurchaseOrderItems;
        }

        public override void SetQuaberiaItemsOnQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocument, ItemCollection items)
        {
            quaberiaDocument.PurchaseOrderItems = items;
        }
        
        public override void SetQuaberiaDocumentTypeOnQuaberiaDocument(WeltaFen.Objects.PurchaseOrder quaberiaDocument, PurchaseOrderType quaberiaDocumentType)
        {
            quaberiaDocument.PurchaseOrderType = quaberiaDocumentType;
        }

        /// <summary>
        /// The lock key joins the "POPOrder" name with the document's primary key as text.
        /// </summary>
        public override void CreateConcurrencyLock(LockingCoordinator lockingCoordinator,
            POPOrderReturn sageDocument)
        {
            var key = new ConcurrencyLockKey("POPOrder", sageDocument.POPOrderReturn.ToString());
            var sageLock = lockingCoordinator.CreateConcurrencyLock(key);


            // Field values are added in a fixed order: number, short date, supplier reference,
            // supplier name and gross total. The date uses ToShortDateString, so its text depends
            // on the current culture.
            sageLock.AddFieldValue(sageDocument.DocumentNo);
            sageLock.AddFieldValue(sageDocument.DocumentDate.ToShortDateString());
            sageLock.AddFieldValue(sageDocument.Supplier.Reference);
            sageLock.AddFieldValue(sageDocument.Supplier.Name);
            sageLock.AddFieldValue(sageDocument.TotalGrossValue.ToString());

            // Locking is done through the coordinator and only after all field values have been
            // added.
            lockingCoordinator.Lock();
        }

        public override Sage.Accounting.OrderProcessing.DocumentStatusEnum GetSageDocumentStatus(POPOrderReturn sageDocument)
        {
            return sageDocument.DocumentStatus;
        }

        public override int GetSageDocumentLineCount(POPOrderReturn sageDocument)
        {
            // A null document or a null Lines collection gives 0 instead of throwing.
            return sageDocument == null || sageDocument.Lines == null ? 0 : sageDocument.Lines.Count;
        }
    }
}
