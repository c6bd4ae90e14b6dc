/*
 * Creates, updates and looks up contacts through a SOAP contact API, built on the generic
 * searchable helper base. Create and update both run CreateOrUpdateContact. It detaches the email,
 * fax and phone lists, posts the bare contact, then writes each communication item in its own
 * call, reusing the ids of existing items that share its type and description.
 * InstantiateAndConnectToApi fills the shared company API field that
 * ValidateExistingVelriRenRecord later reads, so connecting must come before validation. A failure
 * on one communication item becomes a warning on the returned contact, and the other items are
 * still written.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorteRen;

using Quaberia.VelriRen.Objects;
using Contact = Quaberia.VelriRen.Objects.Contact;
using Quaberia.Core.Interfaces;

namespace Quaberia.VelriRen.Helpers {
    public class ContactSoapApiHelper : SearchableSoapApiHelper<ContactApi, Contact, ContactFindResult> {
        /// <summary>
        /// Null until InstantiateAndConnectToApi runs; ValidateExistingVelriRenRecord dereferences
        /// it whenever a match carries a company id.
        /// </summary>
        private CompanyApi _companyApi;

        internal ContactSoapApiHelper(VelriRenIntegratorSDKConnection connection,
                                      ILog log,
                                      ITruth truth) : base(connection, log, truth, "contact") {
        }

        /// <summary>
        /// Sets up the company API as a side effect, so ValidateExistingVelriRenRecord depends
        /// on this having run first.
        /// </summary>
        protected override ContactApi InstantiateAndConnectToApi(
                VelriRenIntegratorSDKConnection sdkConnection) {
            // Each connect replaces this field with a new company API built from the same
            // credentials the returned contact API uses.
            _companyApi = new CompanyApi(sdkConnection.VelriRenCredentials);
            return new ContactApi(sdkConnection.VelriRenCredentials);
        }

        /// <summary>
        /// Create and update share one body because the remote call is AddOrUpdateContact in both
        /// cases, so a change to CreateOrUpdateContact affects both.
        /// </summary>
        protected override Contact CreateVelriRenRecord(ContactApi velrirenApi,
                                                           Contact objectToCreate,
                                                           int recordIndexInInputDocument) {
            return
                    CreateOrUpdateContact(velrirenApi, objectToCreate, recordIndexInInputDocument);
        }

        protected override Contact UpdateVelriRenRecord(ContactApi velrirenApi,
                                                           Contact objectToUpdate,
                                                           int recordIndexInInputDocument) {
            return
                    CreateOrUpdateContact(velrirenApi, objectToUpdate, recordIndexInInputDocument);
        }

        /// <summary>
        /// Writes one list of communication items under a single type, one remote call per item,
        /// after the contact itself exists. Existing items are matched on type and description
        /// only, never on value.
        /// </summary>
        private void ProcessContactCommunicationItems(ContactApi velrirenApi,
                                                      Contact contact,
                                                      int recordIndexInInputDocument,
                                                      CommunicationType communcationType,
                                                      List<ContactCommunicationItem>
                                                              contactCommunicationItems,
                                                      List<ContactCommunicationItem>
                                                              existingContactCommunicationItems) {
            // A null list means nothing to write for this type; an empty list loops zero times.
            if(contactCommunicationItems == null) return;

            foreach(ContactCommunicationItem contactCommunicationItem in
                    contactCommunicationItems) {
                // Items with a blank description are skipped. The email-value test reads the Type
                // the item arrived with, before the overwrite below. An item typed Phone with an
                // empty Value in the Emails list is still posted, while one typed Email is
                // skipped.
                if((string.IsNullOrWhiteSpace(contactCommunicationItem.Description))
                   || ((contactCommunicationItem.Type == CommunicationType.Email)
                       && (string.IsNullOrWhiteSpace(contactCommunicationItem.Value))))
                    continue;

                try {
                    // The list decides the type, not the item; this mutates the caller's item, and
                    // those same objects are reattached to the returned contact.
                    contactCommunicationItem.Type = communcationType;
                    if(existingContactCommunicationItems != null) {
                        // Matches against items fetched once before any list was processed, so
                        // items posted earlier in this same run are never found here.
                        IEnumerable<ContactCommunicationItem> existingItems =
                                existingContactCommunicationItems.Where(
                                                                        t => t.Type
                                                                             ==
                                                                             communcationType
                                                                             &&
                                                                             (t.Description
                                                                              ==
                                                                              contactCommunicationItem.Description))
                                                                 .ToList();
                        // Only the first match is used: with existing Work emails of Id 5 and Id
                        // 9, an incoming Work email takes Id 5 and that item's default flag. With
                        // no match the item keeps the Id it arrived with.
                        foreach(ContactCommunicationItem existingComItem in existingItems) {
                            contactCommunicationItem.Id = existingComItem.Id;
                            contactCommunicationItem.IsDefaultForType =
                                    existingComItem.IsDefaultForType;

                            break;
                        }
                    }

                    // Keyed by the posted contact's Id, which is why this can only run after
                    // AddOrUpdateContact has returned.
                    velrirenApi.AddOrUpdateContactCommunicationItem(contact.Id,
                                                                       contactCommunicationItem);
                } catch(Exception exception) {
                    // Any exception for this item becomes a warning on both the contact's Messages
                    // and the log, and the loop moves on to the next item.
                    string warningMessage =
                            string.Format(
                                          "An error occurred while attempting to set the {0}"
                                          + " with a value {1} on {2}. {3}",
                                          contactCommunicationItem.Description,
                                          contactCommunicationItem.Value,
                                          GetFriendlyRecordIdentifier(contact,
                                                                      recordIndexInInputDocument),
                                          exception.Message);
                    contact.Messages.Add(warningMessage);
                    _log.Warning(warningMessage);
                }
            }
        }

        /// <summary>
        /// Takes the three lists off the input before posting and puts them on the result
        /// afterwards. The input object is left with null Emails, Faxes and Phones on return, and
        /// also when the contact post throws.
        /// </summary>
        private Contact CreateOrUpdateContact(ContactApi velrirenApi,
                                              Contact objectToCreate,
                                              int recordIndexInInputDocument) {
            List<ContactCommunicationItem> tmpEmailCommunicationItems =
                    objectToCreate.Emails;
            objectToCreate.Emails = null;

            List<ContactCommunicationItem> tmpFaxCommunicationItems = objectToCreate.Faxes;
            objectToCreate.Faxes = null;

            List<ContactCommunicationItem> tmpPhoneCommunicationItems = objectToCreate.Phones;
            objectToCreate.Phones = null;

            // Posts objectToCreate.CWContact and wraps the response; the resulting Id is what
            // every communication item below is attached to.
            Contact postedToWs = new Contact(velrirenApi.AddOrUpdateContact(
                                                                               objectToCreate
                                                                                       .CWContact));
            // Fetched once and shared by all three passes; each pass filters it by its own type.
            List<ContactCommunicationItem> existingContactCommunitcationItems =
                    velrirenApi.GetAllContactCommunicationItems(postedToWs.Id);

            ProcessContactCommunicationItems(velrirenApi,
                                             postedToWs,
                                             recordIndexInInputDocument,
                                             CommunicationType.Email,
                                             tmpEmailCommunicationItems,
                                             existingContactCommunitcationItems);

            ProcessContactCommunicationItems(velrirenApi,
                                             postedToWs,
                                             recordIndexInInputDocument,
                                             CommunicationType.Fax,
                                             tmpFaxCommunicationItems,
                                             existingContactCommunitcationItems);

            ProcessContactCommunicationItems(velrirenApi,
                                             postedToWs,
                                             recordIndexInInputDocument,
                                             CommunicationType.Phone,
                                             tmpPhoneCommunicationItems,
                                             existingContactCommunitcationItems);

            // Returns the caller's lists, now carrying the overwritten Type and any copied Id and
            // default flag, rather than a fresh read from the server.
            postedToWs.Emails = tmpEmailCommunicationItems;
            postedToWs.Faxes = tmpFaxCommunicationItems;
            postedToWs.Phones = tmpPhoneCommunicationItems;

            tmpEmailCommunicationItems = null;
            tmpFaxCommunicationItems = null;
            tmpPhoneCommunicationItems = null;

            return postedToWs;
        }

        public override List<ContactFindResult> GetMatches(ContactApi velriRenAPI,
                                                           string query) {
            // Only these columns come back, so ValidateExistingVelriRenRecord can read just the
            // id, first name and company id.
            var queryColumns = new List<string> {
                                                        "Id",
                                                        "FirstName",
                                                        "CompanyId"
                                                };

            // The result comes back exactly as the API returned it, with no filtering or ordering
            // applied here.
            List<ContactFindResult> matches = velriRenAPI.FindContacts(query,
                                                                          string.Empty,
                                                                          null,
                                                                          null, null,
                                                                          queryColumns);

            return matches;
        }

        public override int GetIdFromFindResult(ContactFindResult findResult) {
            return findResult.Id;
        }

        /// <summary>
        /// Prefers the email; otherwise joins first and last name, adding the space only when
        /// LastName is not blank. FirstName A with no LastName gives contact with Name [A];
        /// FirstName A with LastName B gives [A B]; null FirstName with LastName B gives [ B]. A
        /// null record falls back to the base text.
        /// </summary>
        public override string GetFriendlyRecordIdentifier(Contact processedRecord,
                                                           int recordIndex) {
            return processedRecord != null
                           ? (!string.IsNullOrWhiteSpace(processedRecord.Email))
                                     ? string.Format("contact with Email [{0}]",
                                                     processedRecord.Email)
                                     : string.Format("contact with Name [{0}]",
                                                     string.Format("{0}{1}",
                                                                   processedRecord.FirstName,
                                                                   (string.IsNullOrWhiteSpace(
                                                                           processedRecord
                                                                                   .LastName))
                                                                           ? string.Empty
                                                                           : " "
                                                                             + processedRecord
                                                                                       .LastName))
                           : base.GetFriendlyRecordIdentifier(processedRecord, recordIndex);
        }

        /// <summary>
        /// Returns true on every path and never replaces the ref argument; its effect is mutating
        /// objectToValidate, which must be non-null. With no match, nothing changes.
        /// </summary>
        protected override bool ValidateExistingVelriRenRecord(
                ContactFindResult findResult,
                ref Contact objectToValidate,
                int recordIndexInInputDocument) {
            bool returnValue = true;

            // Fills FirstName from the match only when the input's is null; an empty string is
            // kept as it is.
            if((objectToValidate.FirstName == null) && (findResult != null))
                objectToValidate.FirstName = findResult.FirstName;

            if(findResult != null) {
                // The match's company wins. With input identifier B2 and stored company A1, the
                // input becomes A1 and a warning is recorded; when they already agree, no message
                // is added.
                if(findResult.CompanyId.HasValue) {
                    var company = _companyApi.GetCompany(findResult.CompanyId.Value);

                    if(company.CompanyIdentifier != objectToValidate.CompanyIdentifier) {
                        objectToValidate.CompanyIdentifier = company.CompanyIdentifier;

                        string warningMessage =
                                string.Format(
                                              "The VelriRen SOAP API doesn't allow for a"
                                              + " contact's company assignment to be updated."
                                              + " The {0} company assignment has not been updated.",
                                              GetFriendlyRecordIdentifier(objectToValidate,
                                                                          recordIndexInInputDocument));
                        _log.Warning(warningMessage);
                        objectToValidate.Messages.Add(warningMessage);
                        return returnValue;
                    }
                } else {
                    // A match with no company id clears the input's company identifier, without
                    // any warning.
                    objectToValidate.CompanyIdentifier = null;
                }
            }

            return returnValue;
        }
    }
}
