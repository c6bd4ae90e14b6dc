/*
 * Maps between the Quaberia SalesOrder model and Sage SOPOrderReturn documents for the generic
 * document helper. It supplies the Sage and Quaberia field names the base class works with, and
 * picks the document number, external number and type from a sales order. It converts the Quaberia
 * order type to a Sage document type and reads and writes the order's items. It also places a
 * concurrency lock on a Sage order through a LockingCoordinator supplied by the caller, and
 * reports the document's status and line count.
 */
namespace WeltaFen.Sage200V10.Helpers {
    using Sage.Accounting.Common;
    using Sage.Accounting.Exceptions.Common;
    using Sage.Accounting.OrderProcessing;
    using Sage.Accounting.SOP;
    using Sage.Accounting.TaxConsultant;
    using Sage.Common.Data;
    using Sage.Common.Utilities;
    using WeltaFen.Objects;
    using Quaberia.Core;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// Document helper for sales documents.
    /// </summary>
    public class SalesDocumentHelper : GenericDocumentHelper<SalesOrder, SalesOrderType, SOPOrderReturn, SOPDocumentTypeEnum, SOPOrderReturns> {

        /// <summary>
        /// Initialises a new instance of the <see cref="SalesDocumentHelper" /> class.
        /// </summary>
        /// <param name="log">An <see cref="ILog" /> implementation to use to log messages.</param>
        /// <param name="truth">An <see cref="ITruth" /> implementation to use to read central system data.</param>
        /// <param name="workflowId">The workflow id.</param>
        public SalesDocumentHelper(ILog log, ITruth truth, string workflowId)
            : base(log, truth, workflowId) { }

        /// <inheritdoc />
        protected override string GetSageDocumentIdFieldName() {
            // nameof(SOPOrderReturn) yields "SOPOrderReturn", which is also the name of the id
            // property read in GetSageDocumentIdFromSageDocument.
            return nameof(SOPOrderReturn);
        }

        /// <inheritdoc />
        protected override string GetSageDocumentNumberFieldName() {
            // nameof keeps these names in step with the Sage properties they refer to.
            return nameof(SOPOrderReturn.DocumentNo);
        }

        /// <inheritdoc />
        protected override string GetSageExternalDocumentNumberFieldName() {
            return nameof(SOPOrderReturn.CustomerDocumentNo);
        }

        /// <inheritdoc />
        protected override string GetSageDocumentTypeFieldName() {
            return "DocumentType";
        }

        /// <inheritdoc />
        protected override string GetDocumentNumberFromQuaberiaDocument(SalesOrder quaberiaDocumentType) {
            // Proforma orders use ProformaNumber when it is set. If a SopProforma order has an
            // empty ProformaNumber, the number falls back to SalesOrderNumber, and every other
            // type always uses SalesOrderNumber.
            return quaberiaDocumentType.SalesOrderType == SalesOrderType.SopProforma && !string.IsNullOrEmpty(quaberiaDocumentType.ProformaNumber)
                ? quaberiaDocumentType.ProformaNumber : quaberiaDocumentType.SalesOrderNumber;
        }

        /// <inheritdoc />
        protected override string GetExternalDocumentNumberFromQuaberiaDocument(SalesOrder quaberiaDocumentType) {
            return quaberiaDocumentType.CustomerOrderNumber;
        }

        /// <inheritdoc />
       public override SalesOrderType GetQuaberiaDocumentTypeEnumFromQuaberiaDocument(SalesOrder quaberiaDocument) {
            return quaberiaDocument.SalesOrderType;
        }

        /// <inheritdoc />
        public override string GetCollectionFromQuaberiaDocument(SalesOrder quaberiaDocument) {
            // The collection name is the enum member's name, for example
            // SalesOrderType.SalesReturn gives "SalesReturn".
            return quaberiaDocument.SalesOrderType.ToString();
        }

        /// <inheritdoc />
        protected override SOPDocumentTypeEnum GetSageDocumentTypeEnumFromQuaberiaDocumentTypeEnum(SalesOrderType quaberiaDocumentType) {
            // Only returns, quotes and proformas have their own mapping. Every other
            // SalesOrderType value falls through to EnumSOPDocumentTypeSalesOrder.
            switch (quaberiaDocumentType) {
                case SalesOrderType.SalesReturn: return SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesReturn;
                case SalesOrderType.SalesQuote: return SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesQuotation;
                case SalesOrderType.SopProforma: return SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesProForma;
            }

            return SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder;
        }

        /// <inheritdoc />
        public override DbKey GetSageDocumentIdFromSageDocument(SOPOrderReturn sageDocument) {
            // The document id is the SOPOrderReturn key property of the Sage document.
            return sageDocument.SOPOrderReturn;
        }

        /// <inheritdoc />
        protected override string GetDocumentNumberFieldName() {
            return nameof(SalesOrder.SalesOrderNumber);
        }

        /// <inheritdoc />
        protected override string GetExternalDocumentNumberFieldName() {
            return nameof(SalesOrder.CustomerOrderNumber);
        }

        /// <inheritdoc />
        public override ItemCollection GetQuaberiaItemsFromQuaberiaDocument(SalesOrder quaberiaDocument) {
            return quaberiaDocument.SalesOrderItems;
        }

        /// <inheritdoc />
        public override void SetQuaberiaItemsOnQuaberiaDocument(SalesOrder quaberiaDocument, ItemCollection items) {
            quaberiaDocument.SalesOrderItems = items;
        }

        /// <inheritdoc />
        public override void SetQuaberiaDocumentTypeOnQuaberiaDocument(SalesOrder quaberiaDocument, SalesOrderType quaberiaDocumentType) {
            quaberiaDocument.SalesOrderType = quaberiaDocumentType;
        }

        /// <inheritdoc />
        public override void CreateConcurrencyLock(LockingCoordinator lockingCoordinator, SOPOrderReturn sageDocument) {
            // The key combines the fixed "SOPOrder" with the document's id as text, so every lock
            // on the same order shares one key.
            ConcurrencyLockKey concurrencyId = new ConcurrencyLockKey("SOPOrder", sageDocument.SOPOrderReturn.ToString());

            ConcurrencyLock lockInstance = lockingCoordinator.CreateConcurrencyLock(concurrencyId);

            // Five field values are recorded on the lock in this order: document number, date as a
            // short date string in the current culture, customer reference, customer name and
            // gross total.
            lockInstance.AddFieldValue(sageDocument.DocumentNo);
            lockInstance.AddFieldValue(sageDocument.DocumentDate.ToShortDateString());
            lockInstance.AddFieldValue(sageDocument.Customer.Reference);
            lockInstance.AddFieldValue(sageDocument.Customer.Name);
            lockInstance.AddFieldValue(sageDocument.TotalGrossValue.ToString());

            // Lock runs only after the lock and its field values have been added to the
            // coordinator.
            lockingCoordinator.Lock();
        }

        /// <inheritdoc />
        public override DocumentStatusEnum GetSageDocumentStatus(SOPOrderReturn sageDocument) {
            return sageDocument.DocumentStatus;
        }

        /// <inheritdoc />
        public override int GetSageDocumentLineCount(SOPOrderReturn sageDocument) {
            // Returns 0 for a null document or a null Lines collection instead of throwing.
            return sageDocument != null && sageDocument.Lines != null ? sageDocument.Lines.Count : 0;
        }
    }
}
