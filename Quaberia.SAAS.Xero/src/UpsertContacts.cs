/*
 * Supplies the Xero-contact specifics for the contact upload base class. The getters read the Xero
 * contact's ID, names, addresses, contact persons and the configured number field.
 * SetContactNumber writes a generated number to both the Quaberia and the Xero record.
 * UploadRecords sends the batch through Contacts.Update and runs PostUploadRecords on the
 * response. Reprocessing is left off here, and the number-generation settings start from a fresh
 * default object that Initialise checks.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;
using Xero.Api.Core.Model;
using Xero.Api.Core.Model.Types;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads into Xero a list of contacts.
    /// <para>Note that only <b>basic</b> information would be uploaded within the contact object. Information such as addresses will not be uploaded.</para>
    /// </summary>
    /// <seealso cref="BaseXeroContactUpload{XeroContact, Contact}" />
    [Serializable]
    [Task("Import Contacts", "Workflow")]
    [HelpLink("xero/import-contacts.html")]
    public class UpsertContacts : BaseXeroContactUpload<XeroContact, global::Xero.Api.Core.Model.Contact>
    {
        /// <inheritdoc />
        public UpsertContacts()
            : base("contacts")
        {
            Name = "Import Contacts";
            
            // Unlike the business-document uploads, which turn this on, contacts and items leave
            // it off.
            PreventReprocessing = false;
            // This is created here so that Initialise can read Enabled without a null check.
            AutoGenerateContactNumbersSettings = new ContactNumberGenerationSettings();
        }

        /// <inheritdoc />
        protected override void Initialise()
        {
            // No need to initialise when auto number generation is not enabled!
            if (AutoGenerateContactNumbersSettings.Enabled)
            {
                // When generation is disabled, the base initialisation is skipped entirely.
                base.Initialise();
            }
        }

        /// <inheritdoc />
        protected override Guid GetIdFromQuaberiaRecord(XeroContact quaberiaRecord)
        {
            return quaberiaRecord.Id;
        }

        /// <inheritdoc />
        protected override string GetContactIdFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            // The Xero contact ID is returned as text, while GetIdFromQuaberiaRecord returns the
            // Quaberia-side Guid.
            return xeroRecord.Id.ToString();
        }

        /// <inheritdoc />
        protected override string GetContactNumberFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            // This reads the same field that SetContactNumber writes in ContactNumber mode. In any
            // other mode it reads AccountNumber, which SetContactNumber fills alongside
            // ContactNumber.
            return Field == ContactNumberField.ContactNumber ? xeroRecord.ContactNumber : xeroRecord.AccountNumber;
        }

        /// <inheritdoc />
        protected override List<Address> GetAddressesFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            return xeroRecord.Addresses;
        }

        /// <inheritdoc />
        protected override List<ContactPerson> GetContactPersonsFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            return xeroRecord.ContactPersons;
        }

        /// <inheritdoc />
        protected override string GetFirstNameFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            return xeroRecord.FirstName;
        }

        /// <inheritdoc />
        protected override string GetLastNameFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            return xeroRecord.LastName;
        }

        /// <inheritdoc />
        protected override string GetNameFromXeroRecord(global::Xero.Api.Core.Model.Contact xeroRecord)
        {
            return xeroRecord.Name;
        }

        /// <inheritdoc />
        protected override void SetContactNumber(XeroContact quaberiaRecord, global::Xero.Api.Core.Model.Contact xeroRecord, string contactNumber)
        {
            // Both the Quaberia record and the Xero record get the number so they stay in step;
            // outside the ContactNumber setting, AccountNumber gets the same value on each.
            if (Field == ContactNumberField.ContactNumber)
                quaberiaRecord.ContactNumber = xeroRecord.ContactNumber = contactNumber;
            else
                quaberiaRecord.AccountNumber = quaberiaRecord.ContactNumber = xeroRecord.AccountNumber = xeroRecord.ContactNumber = contactNumber;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.Contact> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.Contact> contacts)
        {
            // With summarising off, Xero reports errors on each contact in the response rather
            // than rejecting the whole batch.
            XeroApi.Contacts.SummarizeErrors(false);

            var results = XeroApi.Contacts.Update(contacts);
            // The records returned by Xero, not the ones submitted, are passed to
            // PostUploadRecords and then returned.
            PostUploadRecords(results);

            return results;
        }

        /// <inheritdoc />
        protected override AttachmentEndpointType GetAttachmentEndpoint()
        {
            return AttachmentEndpointType.Contacts;
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroContact contact)
        {
            // Labels by ContactNumber whatever the Field setting is, then by name, then by ID. For
            // example, an empty ContactNumber with Name "Acme" gives "contact with name Acme".
            return string.Format(
                "contact {0} {1}",
                !string.IsNullOrEmpty(contact.ContactNumber) ? "number" : (!string.IsNullOrEmpty(contact.Name) ? "with name" : "with ID"),
                !string.IsNullOrEmpty(contact.ContactNumber) ? contact.ContactNumber : (!string.IsNullOrEmpty(contact.Name) ? contact.Name : contact.Id.ToString())
            );
        }
    }
}
