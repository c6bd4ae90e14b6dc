/*
 * Adapts the shared contact business-document upload to Xero purchase orders. It supplies the
 * purchase order's contact, a readable label for messages and the contact-number rule, and it
 * sends the batch through PurchaseOrders.Update. The returned records pass through
 * PostUploadRecords before being returned. Unlike the credit note and invoice uploads, this class
 * does not override GetAttachmentEndpoint.
 */
using System;
using System.Collections.Generic;
using Xero.Api.Core.Model.Types;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads into Xero a list of purchase orders.
    /// </summary>
    [Serializable]
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("xero/import-purchase-orders.html")]
    public class UploadPurchaseOrders : BaseXeroContactBusinessDocumentUpload<XeroPurchaseOrder, global::Xero.Api.Core.Model.PurchaseOrder>
    {
        /// <inheritdoc />
        public UploadPurchaseOrders()
            : base("purchase_orders")
        {
            Name = "Import Purchase Orders";
            this.PreventReprocessing = true;
        }

        /// <inheritdoc />
        protected override global::Xero.Api.Core.Model.Contact GetContact(global::Xero.Api.Core.Model.PurchaseOrder xeroRecord)
        {
            return xeroRecord.Contact;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.PurchaseOrder> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.PurchaseOrder> purchaseOrders)
        {
            // This lets Xero return validation errors per purchase order rather than one summary
            // error for the request.
            XeroApi.PurchaseOrders.SummarizeErrors(false);

            var results = XeroApi.PurchaseOrders.Update(purchaseOrders);
            // This runs on the records Xero sent back after the Update call.
            PostUploadRecords(results);

            return results;
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroPurchaseOrder purchaseOrder)
        {
            // Checks number, then reference, then contact name. For example, with no number and
            // Reference "PO-REF" it gives "purchase order with reference PO-REF". A null Contact
            // at that last step leaves the value empty.
            return string.Format(
                "purchase order {0} {1}",
                !string.IsNullOrEmpty(purchaseOrder.Number) ? "number" : (!string.IsNullOrEmpty(purchaseOrder.Reference) ? "with reference" : "for contact"),
                !string.IsNullOrEmpty(purchaseOrder.Number) ? purchaseOrder.Number : (!string.IsNullOrEmpty(purchaseOrder.Reference) ? purchaseOrder.Reference : purchaseOrder.Contact != null ? purchaseOrder.Contact.Name : string.Empty)
            );
        }

        /// <inheritdoc />
        protected override void SetXeroContactNumber(global::Xero.Api.Core.Model.PurchaseOrder xeroRecord, string contactNumber)
        {
            // Needs a non-null Contact on the purchase order. Outside the ContactNumber setting,
            // both number fields receive the same value.
            if (Field == ContactNumberField.ContactNumber)
                xeroRecord.Contact.ContactNumber = contactNumber;
            else
                xeroRecord.Contact.AccountNumber = xeroRecord.Contact.ContactNumber = contactNumber;
        }
    }
}
