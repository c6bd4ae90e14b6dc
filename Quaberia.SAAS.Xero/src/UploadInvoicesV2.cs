/*
 * Adapts the shared contact business-document upload to Xero invoices. It supplies the contact
 * accessor, the invoice attachment endpoint, a readable record label and the rule for which
 * contact field gets a number. UploadRecords sends every invoice in a single Update call and runs
 * PostUploadRecords on what Xero returns before handing those records back.
 */
using System;
using System.Collections.Generic;
using Xero.Api.Core.Model.Types;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads into Xero a list of invoices.
    /// </summary>
    [Serializable]
    [Task("Import Invoices", "Workflow")]
    [HelpLink("xero/import-invoices.html")]
    public class UploadInvoicesV2 : BaseXeroContactBusinessDocumentUpload<XeroInvoice, global::Xero.Api.Core.Model.Invoice>
    {
        /// <inheritdoc />
        public UploadInvoicesV2()
            : base("invoices")
        {
            Name = "Import Invoices";
            this.PreventReprocessing = true;
        }

        /// <inheritdoc />
        protected override global::Xero.Api.Core.Model.Contact GetContact(global::Xero.Api.Core.Model.Invoice xeroRecord)
        {
            return xeroRecord.Contact;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.Invoice> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.Invoice> invoices)
        {
            // Turning summarising off makes Xero attach validation errors to individual invoices
            // rather than failing the request for the whole batch.
            XeroApi.Invoices.SummarizeErrors(false);

            var results = XeroApi.Invoices.Update(invoices);
            // PostUploadRecords gets the Xero response records, so it runs only after the Update
            // call has come back.
            PostUploadRecords(results);

            return results;
        }

        /// <inheritdoc />
        protected override AttachmentEndpointType GetAttachmentEndpoint()
        {
            return AttachmentEndpointType.Invoices;
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroInvoice invoice)
        {
            // Falls back from invoice number to reference to contact name. An invoice with Number
            // "INV-12" reads "invoice number INV-12". With no number and no reference, it reads
            // "invoice for contact" followed by the contact's name.
            return string.Format(
                "invoice {0} {1}",
                !string.IsNullOrEmpty(invoice.Number) ? "number" : (!string.IsNullOrEmpty(invoice.Reference) ? "with reference" : "for contact"),
                !string.IsNullOrEmpty(invoice.Number) ? invoice.Number : (!string.IsNullOrEmpty(invoice.Reference) ? invoice.Reference : invoice.Contact != null ? invoice.Contact.Name : string.Empty)
            );
        }

        /// <inheritdoc />
        protected override void SetXeroContactNumber(global::Xero.Api.Core.Model.Invoice xeroRecord, string contactNumber)
        {
            // Assumes the invoice already has a Contact. In AccountNumber mode, ContactNumber is
            // set as well.
            if (Field == ContactNumberField.ContactNumber)
                xeroRecord.Contact.ContactNumber = contactNumber;
            else
                xeroRecord.Contact.AccountNumber = xeroRecord.Contact.ContactNumber = contactNumber;
        }
    }
}
