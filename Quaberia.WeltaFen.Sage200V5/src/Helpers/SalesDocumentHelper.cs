/*
 * Supplies the sales-order details that the generic document helper needs. These are the Sage and
 * Quaberia field names used to find documents, how document numbers and types are read off a
 * SalesOrder, and how its type maps to a Sage SOP document type. It also gets and sets items and
 * type on the SalesOrder and reads a Sage document's ID, status and line count. It takes a
 * concurrency lock on a Sage order through a LockingCoordinator.
 */
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using Sage.Common.Data;
using WeltaFen.Objects;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class SalesDocumentHelper : GenericDocumentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns>
    {
        public SalesDocumentHelper(ILog log, ITruth truth, string workflowId) : base(log, truth, workflowId)
        {
        }

        /// <summary>
        /// The Sage-side field names for ID, number, customer number and type follow; the
        /// Quaberia-side names appear further down.
        /// </summary>
        protected override string GetSageDocumentIdFieldName()
        {
            return "SOPOrderReturn";
        }

        protected override string GetSageDocumentNumberFieldName()
        {
            return "DocumentNo";
        }

        protected override string GetSageExternalDocumentNumberFieldName()
        {
            return "CustomerDocumentNo";
        }

        protected override string GetSageDocumentTypeFieldName()
        {
            return "DocumentType";
        }

        /// <summary>
        /// A proforma uses its ProformaNumber only when that number is non-empty. For example, a
        /// SopProforma with an empty ProformaNumber falls back to SalesOrderNumber, as every other
        /// type does.
        /// </summary>
        protected override string GetDocumentNumberFromQuaberiaDocument(SalesOrder quaberiaDocumentType)
        {
            if (quaberiaDocumentType.SalesOrderType == SalesOrderType.SopProforma && !string.IsNullOrEmpty(quaberiaDocumentType.ProformaNumber))
                return quaberiaDocumentType.ProformaNumber;
            return quaberiaDocumentType.SalesOrderNumber;
        }

        protected override string GetExternalDocumentNumberFromQuaberiaDocument(SalesOrder quaberiaDocumentType)
        {
            return quaberiaDocumentType.CustomerOrderNumber;
        }

        public override SalesOrderType GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(SalesOrder quaberiaDocument)
        {
            return quaberiaDocument.SalesOrderType;
        }

        /// <summary>
        /// The collection name is the enum member's name; for example, SopReturn gives "SopReturn".
        /// </summary>
        public override string GetCollectionFromQuaberiaDocument(SalesOrder quaberiaDocument)
        {
            return quaberiaDocument.SalesOrderType.ToString();
        }

        /// <summary>
        /// Returns map to credit notes, product invoices to invoices and proformas to proformas.
        /// Any other type falls to OrderConf.
        /// </summary>
        protected override SOPDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(SalesOrderType quaberiaDocumentType)
        {
            switch (quaberiaDocumentType)
            {
                case SalesOrderType.SopReturn:
                    return SOPDocumentTypeEnum.CreditNote;
                case SalesOrderType.ProductInvoice:
                    return SOPDocumentTypeEnum.Invoice;
                case SalesOrderType.SopProforma:
                    return SOPDocumentTypeEnum.Proforma;
                default:
                    return SOPDocumentTypeEnum.OrderConf;
            }
        }
        
        public override DbKey GetSageDocumentIdFromSageDocument(SOPOrderReturn sageDocument)
        {
            return sageDocument.SOPOrderReturn;
        }

        /// <summary>
        /// Quaberia-side counterparts of the Sage field names above.
        /// </summary>
        protected override string GetDocumentNumberFieldName()
        {
            return "SalesOrderNumber";
        }

        protected override string GetExternalDocumentNumberFieldName()
        {
            return "CustomerOrderNumber";
        }

        public override ItemCollection GetQuaberiaItemsFromQuaberiaDocument(SalesOrder quaberiaDocument)
        {
            return quaberiaDocument.SalesOrderItems;
        }

        public override void SetQuaberiaItemsOnQuaberiaDocument(SalesOrder quaberiaDocument, ItemCollection items)
        {
            quaberiaDocument.SalesOrderItems = items;
        }

        public override void SetQuaberiaDocumentTypeOnQuaberiaDocument(SalesOrder quaberiaDocument, SalesOrderType quaberiaDocumentType)
        {
            quaberiaDocument.SalesOrderType = quaberiaDocumentType;
        }

        /// <summary>
        /// The lock key combines "SOPOrder" with the document's ID as text. The lock then records
        /// the number, short date, customer reference, customer name and total gross value. Lock()
        /// is called only after the lock is registered and its values are added.
        /// </summary>
        public override void CreateConcurrencyLock(LockingCoordinator lockingCoordinator, SOPOrderReturn sageDocument)
        {
            ConcurrencyLockKey concurrencyLockKey = new ConcurrencyLockKey("SOPOrder", sageDocument.SOPOrderReturn.ToString());
            ConcurrencyLock concurrencyLock = lockingCoordinator.CreateConcurrencyLock(concurrencyLockKey);
            concurrencyLock.AddFieldValue(sageDocument.DocumentNo);
            concurrencyLock.AddFieldValue(sageDocument.DocumentDate.ToShortDateString());
            concurrencyLock.AddFieldValue(sageDocument.Customer.Reference);
            concurrencyLock.AddFieldValue(sageDocument.Customer.Name);
            concurrencyLock.AddFieldValue(sageDocument.TotalGrossValue.ToString());
            lockingCoordinator.Lock();
        }

        public override DocumentStatusEnum GetSageDocumentStatus(SOPOrderReturn sageDocument)
        {
            return sageDocument.DocumentStatus;
        }

        /// <summary>
        /// A null document or a null Lines collection gives 0 instead of throwing.
        /// </summary>
        public override int GetSageDocumentLineCount(SOPOrderReturn sageDocument)
        {
            if (sageDocument == null || sageDocument.Lines == null)
                return 0;
            return sageDocument.Lines.Count;
        }
    }
}
