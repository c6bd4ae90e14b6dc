/*
 * Adapts the shared contact business-document upload to Xero credit notes. Its overrides tell the
 * base class how to reach a credit note's contact, which endpoint takes the batch and its
 * attachments, how to name a record in messages, and where a contact number goes. UploadRecords
 * sends the whole batch in one Update call, passes the returned records to PostUploadRecords, and
 * then returns them.
 */
using System;
using System.Collections.Generic;
using Xero.Api.Core.Model.Types;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads into Xero a list of credit notes.
    /// <para>Note that allocations would <b>not</b> be uploaded within this object.</para>
    /// </summary>
    [Serializable]
    [Task("Import Credit Notes", "Workflow")]
    [HelpLink("xero/import-credit-notes.html")]
    public class UploadCreditNotes : BaseXeroContactBusinessDocumentUpload<XeroCreditNote, global::Xero.Api.Core.Model.CreditNote>
    {
        /// <inheritdoc />
        public UploadCreditNotes()
            : base("credit_notes")
        {
            Name = "Import Credit Notes";
            this.PreventReprocessing = true;
        }

        /// <inheritdoc />
        protected override global::Xero.Api.Core.Model.Contact GetContact(global::Xero.Api.Core.Model.CreditNote xeroRecord)
        {
            return xeroRecord.Contact;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.CreditNote> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.CreditNote> records)
        {
            // With error summarising off, the Xero API reports validation errors on each returned
            // record instead of rejecting the batch as a whole.
            XeroApi.CreditNotes.SummarizeErrors(false);

            var results = XeroApi.CreditNotes.Update(records);
            // This receives the records Xero returned, not the ones sent in.
            PostUploadRecords(results);

            return results;
        }

        /// <inheritdoc />
        protected override AttachmentEndpointType GetAttachmentEndpoint()
        {
            return AttachmentEndpointType.CreditNotes;
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroCreditNote creditNote)
        {
            // Picks number, then reference, then contact name. For example, an empty Number with
            // Reference "R-7" gives "credit note with reference R-7". With neither set and a null
            // Contact, the text ends with an empty value.
            return string.Format(
                "credit note {0} {1}",
                !string.IsNullOrEmpty(creditNote.Number) ? "number" : (!string.IsNullOrEmpty(creditNote.Reference) ? "with reference" : "for contact"),
                !string.IsNullOrEmpty(creditNote.Number) ? creditNote.Number : (!string.IsNullOrEmpty(creditNote.Reference) ? creditNote.Reference : creditNote.Contact != null ? creditNote.Contact.Name : string.Empty)
            );
        }

        /// <inheritdoc />
        protected override void SetXeroContactNumber(global::Xero.Api.Core.Model.CreditNote xeroRecord, string contactNumber)
        {
            // Requires a non-null Contact. Under any setting other than ContactNumber, the same
            // number is written to both AccountNumber and ContactNumber.
            if (Field == ContactNumberField.ContactNumber)
                xeroRecord.Contact.ContactNumber = contactNumber;
            else
                xeroRecord.Contact.AccountNumber = xeroRecord.Contact.ContactNumber = contactNumber;
        }
    }
}
