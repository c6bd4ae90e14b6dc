/*
 * Uploads business documents that carry a contact and line items to Xero, adding optional item
 * auto-creation per page and optional contact matching or creation per record on top of the
 * contact upload base class. ProcessPage runs first for each page: it gathers distinct item codes
 * and creates or updates Xero items so the documents can reference them. ProcessRecord then lets
 * the base class handle the record and, when enabled, pushes the contact to Xero and writes the
 * resulting number back onto both the Quaberia record and the Xero document. The contact getters
 * share one lazily mapped copy of the current record in _quaberiaRecord, which ProcessRecord
 * clears when it finishes so the next record is mapped afresh. MatchContactFromXeroRecord compares
 * that mapped contact against the base class's contact cache on each selected field and keeps only
 * contacts that match every field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Model.Types;
using Xero.Api.Infrastructure.Exceptions;
using Xero.Api.Infrastructure.Model;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.Interfaces;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Generic over the Quaberia document type and its Xero counterpart; the constraints give this
    /// class the contact, line items, id and external id it reads from each document.
    /// </summary>
    public abstract class BaseXeroContactBusinessDocumentUpload<TQuaberia, TXero> : BaseXeroContactUpload<TQuaberia, TXero>
        where TXero : CoreData
        where TQuaberia : CoreData, IHasId, IHasExternalId, IHasContact, IHasLineItems
    {
        #region Fields

        /// <summary>
        /// Mapped copy of the Xero record being processed, filled by whichever getter runs first
        /// and reused by the rest, so a record is mapped once however many fields are read; reset
        /// in ProcessRecord's finally block.
        /// </summary>
        private TQuaberia _quaberiaRecord;
        /// <summary>
        /// Built in Initialise from XeroApi and used by ProcessPage, so Initialise must run before
        /// any page is processed.
        /// </summary>
        private ItemHelper _itemHelper;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Called at the end of SetContactNumber, after the Quaberia contact fields are set, so the
        /// chosen number also reaches the outgoing Xero document.
        /// </summary>
        protected abstract void SetXeroContactNumber(TXero xeroRecord, string contactNumber);

        #endregion

        #region Properties

        [Category("Contact Settings")]
        [DisplayName("Auto Create Contacts")]
        [Description("Optionally automatically create contacts in Xero based on the provided data.")]
        public bool AutoCreateContacts { get; set; }

        /// <summary>
        /// Drives ProcessPage; when false, pages pass through without any item lookups or imports.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Automatically create items in Xero when an item code provided in the Input File doesn't exist. Will also update the IsSold and IsPurchased flags on existing items, when required.")]
        public bool AutoCreateItems { get; set; }

        /// <summary>
        /// Fallback for GetContactNumberFromXeroRecord, converted with an explicit string cast when
        /// the mapped contact has no number in the field selected by Field.
        /// </summary>
        [Category("Contact Settings")]
        [DisplayName("Default Contact Number")]
        [Description("Optionally set a default contact number, so if a value is not provided in the data or a contact number cannot be generated, the given value will be used.")]
        public QuaberiaObject DefaultContactNumber { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        /// <summary>
        /// Each entry adds one field a cached contact must equal for a match; Initialise rejects
        /// repeated entries, which also keeps the Dictionary.Add calls in
        /// MatchContactFromXeroRecord from hitting a duplicate key.
        /// </summary>
        [Category("Contact Settings")]
        [DisplayName("Match Contacts On")]
        [Description("Optionally select one or many fields to match data to existing contacts in Xero.")]
        [TypeConverter(typeof(Converters.MatchContactsOnConverter))]
        public List<MatchContactsOn> MatchContactsOn { get; set; } = new List<MatchContactsOn>();

        #endregion

        public BaseXeroContactBusinessDocumentUpload(String dataType) : base(dataType)
        {
        }

        protected override void Initialise()
        {
            // Base initialisation is skipped entirely when neither contact creation nor matching
            // is enabled, since nothing else in this class then needs contact data.
            if ((AutoCreateContacts) || MatchContactsOn.Count > 0)
            {
                base.Initialise();

                if (MatchContactsOn.Count > 0)
                {
                    // Grouping by value finds any field chosen twice, for example FirstName listed
                    // twice gives a group of count 2 and fails here.
                    if (MatchContactsOn.GroupBy(m => m).Any(g => g.Count() > 1))
                    {
                        throw new Exception("The match contacts setting is invalid. You have selected a single field more than once.");
                    }
                }
            }

            // Created whether or not contact settings are on, because item auto-creation is
            // independent of them.
            _itemHelper = new ItemHelper(XeroApi);
        }

        protected override void ProcessPage(Dictionary<TQuaberia, TXero> page, List<TQuaberia> allRecords)
        {
            if (AutoCreateItems)
            {
                // Flattens all line items on the page and keeps the first line item for each
                // non-empty item code, so a code used on ten lines is looked up and imported once,
                // using that first line's description, account, tax type and price.
                var lineItemsWithItemCode = page.Keys.SelectMany(r => r.LineItems)
                    .Where(i => !String.IsNullOrEmpty(i.ItemCode))
                    .GroupBy(i => i.ItemCode)
                    .Select(grp => grp.First());

                if (lineItemsWithItemCode.Count() > 0)
                {
                    var itemCodes = lineItemsWithItemCode.Select(i => i.ItemCode);

                    try
                    {
                        List<Item> itemsToCreate = new List<Item>();
                        // One batched lookup for every code on the page; a null entry for a code
                        // is treated below as the item not existing in Xero.
                        var existingItems = _itemHelper.GetItemsByCode(itemCodes, Parent.Log);

                        foreach (var lineItem in lineItemsWithItemCode) {
                            var existingItem = existingItems[lineItem.ItemCode];
                            // Sold and purchased needs are worked out across allRecords rather
                            // than just this page, so an item seen on a sales and a purchase
                            // document gets both flags.
                            var (isSoldRequired, isPurchasedRequired) = GetRequiredItemType(lineItem.ItemCode, allRecords);

                            if (existingItem != null)
                            {
                                // An existing item is left alone only when it already has every
                                // flag the documents need; otherwise it is sent again with the
                                // missing flags added.
                                if ((!isSoldRequired || existingItem.IsSold == true) && (!isPurchasedRequired || existingItem.IsPurchased == true))
                                {
                                    continue;
                                }
                            }

                            itemsToCreate.Add(LineItemToItem(lineItem, existingItem, isSoldRequired, isPurchasedRequired));
                        }

                        if (itemsToCreate.Count() > 0)
                        {
                            // Creation and updates for the whole page go in one import call; the
                            // log lists only the codes the helper reports as imported.
                            var importedItems = _itemHelper.ImportItems(itemsToCreate, Parent.Log);

                            if (importedItems.Count > 0)
                            {
                                Parent.Log.Debug("The following items were automatically created/updated successfully: '" + String.Join(", ", importedItems.Select(i => i.Code)) + "'");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Failures are logged and swallowed so the document upload itself
                        // continues; the listed codes are all those on the page, not just the ones
                        // that failed.
                        Parent.Log.Error("The Auto Create Items process failed due to the following error. Item code(s) '" + String.Join("', '", itemCodes) + "' may not exist in Xero", e);
                    }
                }
            }
        }
        protected override void ProcessRecord(TQuaberia quaberiaRecord, TXero xeroRecord)
        {
            try
            {
                // The base class handles the record first; the contact creation below only runs
                // afterwards and only when the contact already has a number, which the base may
                // have generated or matched.
                base.ProcessRecord(quaberiaRecord, xeroRecord);

                if (AutoCreateContacts && !String.IsNullOrEmpty(quaberiaRecord.Contact.ContactNumber))
                {
                    // Maps the Quaberia contact to a Xero Contact so it can be sent through the
                    // Contacts endpoint.
                    var contact = GetMapper<XeroContact, Contact>().Map<Contact>(quaberiaRecord.Contact);

                    Contact  record = null;

                    try
                    {
                        // Update is used for both new and existing contacts; any failure is turned
                        // into entries on contact.Errors rather than thrown.
                        record = XeroApi.Contacts.Update(contact);
                    }
                    catch (global::Xero.Api.Infrastructure.Exceptions.ValidationException ex)
                    {
                        if (record == null)
                        {
                            foreach (var ve in ex.ValidationErrors)
                            {
                                contact.Errors.Add(new ValidationError()
                                {
                                    Message = ve.Message
                                });
                            }
                        }
                    }
                    catch (XeroApiException ex)
                    {
                        // On throttling the thread waits 60 seconds and retries once; an exception
                        // from that retry is not caught here and leaves through the finally block.
                        if (Helpers.XeroApiHelper.IsThrottlingError(ex))
                        {
                            _log.Debug("The request was throttled by the Xero API. Waiting 60 seconds before retrying.");
                            System.Threading.Thread.Sleep(60000);
                            record = XeroApi.Contacts.Update(contact);
                        }
                        else if (record == null)
                        {
                            contact.Errors.Add(new ValidationError() { Message = ex.Message });
                        }
                    }

                    // Only a clean call writes the number returned by Xero back to both records
                    // and stores the contact against the document's external id and the parent's
                    // id.
                    if (!contact.Errors.Any())
                    {
                        SetContactNumber(quaberiaRecord, xeroRecord, record.ContactNumber);
                        Core.RunTime.Truth.InsertRecord(contact, contact.Id.ToString(), quaberiaRecord.ExternalId, Parent.Id);
                    }
                }
            }
            finally
            {
                // Clearing the cached mapping ensures the next record's getters map their own Xero
                // record instead of reusing this one.
                if (_quaberiaRecord != null)
                {
                    _quaberiaRecord = default(TQuaberia);
                }
            }
        }

        /// <summary>
        /// The contact id, not the document id, is what the contact upload base works with.
        /// </summary>
        protected override Guid GetIdFromQuaberiaRecord(TQuaberia quaberiaRecord)
        {
            return quaberiaRecord.Contact.Id;
        }

        protected override List<Address> GetAddressesFromXeroRecord(TXero xeroRecord)
        {
            // First getter to run for a record maps it; later getters reuse the same object.
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            return _quaberiaRecord.Contact.Addresses;
        }

        protected override string GetContactIdFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            // Returns an empty string when the contact is missing, so callers get a string rather
            // than null.
            return _quaberiaRecord.Contact?.Id == null ? "" : _quaberiaRecord.Contact.Id.ToString();
        }

        protected override string GetContactNumberFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            // With Field set to ContactNumber the contact number is read, otherwise the account
            // number; either way a null falls back to the default, so a contact with AccountNumber
            // null in AccountNumber mode yields the DefaultContactNumber value.
            return Field == ContactNumberField.ContactNumber ? _quaberiaRecord.Contact?.ContactNumber ?? (string)DefaultContactNumber : _quaberiaRecord.Contact?.AccountNumber ?? (string)DefaultContactNumber;
        }

        protected override List<ContactPerson> GetContactPersonsFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            return _quaberiaRecord.Contact.ContactPersons;
        }

        protected override string GetFirstNameFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            return _quaberiaRecord.Contact.FirstName;
        }

        protected override string GetLastNameFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            return _quaberiaRecord.Contact.LastName;
        }

        protected override string GetNameFromXeroRecord(TXero xeroRecord)
        {
            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

            return _quaberiaRecord.Contact.Name;
        }

        /// <summary>
        /// Keeps the Quaberia contact and the Xero document in step with the same number.
        /// </summary>
        protected override void SetContactNumber(TQuaberia quaberiaRecord, TXero xeroRecord, string contactNumber)
        {
            if (Field == ContactNumberField.ContactNumber)
            {
                quaberiaRecord.Contact.ContactNumber = contactNumber;
            }
            else
            {
                // In account number mode both fields receive the number, so later code reading
                // ContactNumber still sees it.
                quaberiaRecord.Contact.AccountNumber = quaberiaRecord.Contact.ContactNumber = contactNumber;
            }

            SetXeroContactNumber(xeroRecord, contactNumber);
        }

        protected override void PostUploadRecords(IEnumerable<TXero> results)
        {
            // The base post-upload step runs only when contacts are being created by this upload.
            if (AutoCreateContacts)
            {
                base.PostUploadRecords(results);
            }
        }

        protected override bool AutoGenerateContactNumbers()
        {
            // Numbers are generated only if the base allows it and contact creation is enabled,
            // since a generated number is of no use without creating the contact.
            return base.AutoGenerateContactNumbers() && AutoCreateContacts;
        }

        protected override bool MatchContactFromXeroRecord(TXero xeroRecord, out string contactNumber)
        {
            // With no fields selected, matching falls straight through to the base class at the
            // end.
            if (MatchContactsOn.Count > 0)
            {
                // Holds, per selected field, every cached contact equal on that field; a field
                // with no equal contact adds no entry, which later rules out a match.
                var matchContactsOnResults = new Dictionary<MatchContactsOn, List<Contact>>();

                foreach (var matchContactsOn in MatchContactsOn)
                {
                    switch (matchContactsOn)
                    {
                        case Objects.MatchContactsOn.FirstName:

                            // GetFirstNameFromXeroRecord is called inside the lambda for every
                            // cached contact. It reuses _quaberiaRecord after the first call, so
                            // the mapping happens once.
                            if (_xeroContactsCache.Values.Any(xc => xc.FirstName == GetFirstNameFromXeroRecord(xeroRecord)))
                            {
                                // Uses the same comparison as the Any check above, so the list
                                // added is never empty.
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.FirstName == GetFirstNameFromXeroRecord(xeroRecord)).ToList());
                            }
                            break;

                        case Objects.MatchContactsOn.LastName:

                            if (_xeroContactsCache.Values.Any(xc => xc.LastName == GetLastNameFromXeroRecord(xeroRecord)))
                            {
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.LastName == GetLastNameFromXeroRecord(xeroRecord)).ToList());
                            }
                            break;

                        case Objects.MatchContactsOn.EmailAddress:

                            // These fields are read straight off the mapped contact, so the
                            // mapping is ensured here rather than through a getter.
                            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);
                            
                            if (_xeroContactsCache.Values.Any(xc => xc.EmailAddress == _quaberiaRecord.Contact.EmailAddress))
                            {
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.EmailAddress == _quaberiaRecord.Contact.EmailAddress).ToList());
                            }
                            break;

                        case Objects.MatchContactsOn.TaxNumber:

                            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

                            if (_xeroContactsCache.Values.Any(xc => xc.TaxNumber == _quaberiaRecord.Contact.TaxNumber))
                            {
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.TaxNumber == _quaberiaRecord.Contact.TaxNumber).ToList());
                            }
                            break;

                        case Objects.MatchContactsOn.Website:

                            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

                            if (_xeroContactsCache.Values.Any(xc => xc.Website == _quaberiaRecord.Contact.Website))
                            {
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.Website == _quaberiaRecord.Contact.Website).ToList());
                            }
                            break;

                        case Objects.MatchContactsOn.PostalBoxOfficeAddressLine1:
                        case Objects.MatchContactsOn.PostalBoxOfficePostalCode:
                            // Only the first post office box address on each side is compared; a
                            // record with no such address adds no entry for this field.
                            var addresses = GetAddressesFromXeroRecord(xeroRecord);

                            if (addresses.Any(a => a.AddressType == AddressType.PostOfficeBox))
                            {
                                var postalBoxOfficeAddress = addresses.Where(a => a.AddressType == AddressType.PostOfficeBox).First();

                                if (matchContactsOn == Objects.MatchContactsOn.PostalBoxOfficeAddressLine1)
                                {
                                    if (_xeroContactsCache.Values.Any(xc => xc.Addresses.Any(a => a.AddressType == AddressType.PostOfficeBox) &&
                                            xc.Addresses.Where(a => a.AddressType == AddressType.PostOfficeBox).First().AddressLine1 == postalBoxOfficeAddress.AddressLine1))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(xc => xc.Addresses.Any(a => a.AddressType == AddressType.PostOfficeBox) &&
                                            xc.Addresses.Where(a => a.AddressType == AddressType.PostOfficeBox).First().AddressLine1 == postalBoxOfficeAddress.AddressLine1).ToList());
                                    }
                                }
                                else
                                {
                                    if (_xeroContactsCache.Values.Any(xc => xc.Addresses.Any(a => a.AddressType == AddressType.PostOfficeBox) &&
                                            xc.Addresses.Where(a => a.AddressType == AddressType.PostOfficeBox).First().PostalCode == postalBoxOfficeAddress.PostalCode))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.Addresses.Any(a => a.AddressType == AddressType.PostOfficeBox) &&
                                            xc.Addresses.Where(a => a.AddressType == AddressType.PostOfficeBox).First().PostalCode == postalBoxOfficeAddress.PostalCode).ToList());
                                    }
                                }
                            }

                            break;

                        case Objects.MatchContactsOn.ContactPersonFirstName:
                        case Objects.MatchContactsOn.ContactPersonLastName:
                            // Only the first contact person on each side is compared, by first or
                            // last name depending on the field selected.
                            var contactPersons = GetContactPersonsFromXeroRecord(xeroRecord);

                            if (contactPersons.Any())
                            {
                                var contactPerson = contactPersons.First();

                                if (matchContactsOn == Objects.MatchContactsOn.ContactPersonFirstName)
                                {
                                    if (_xeroContactsCache.Values.Any(xc => xc.ContactPersons.Any() && xc.ContactPersons.First().FirstName == contactPerson.FirstName))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.ContactPersons.Any() && xc.ContactPersons.First().FirstName == contactPerson.FirstName).ToList());
                                    }
                                }
                                else
                                {
                                    if (_xeroContactsCache.Values.Any(xc => xc.ContactPersons.Any() && xc.ContactPersons.First().LastName == contactPerson.LastName))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.ContactPersons.Any() && xc.ContactPersons.First().LastName == contactPerson.LastName).ToList());
                                    }
                                }
                            }

                            break;

                        case Objects.MatchContactsOn.DefaultPhoneNumber:
                        case Objects.MatchContactsOn.MobilePhoneNumber:
                        case Objects.MatchContactsOn.FaxNumber:

                            _quaberiaRecord = _quaberiaRecord ?? GetMapper<TQuaberia, TXero>().Map<TQuaberia>(xeroRecord);

                            // The phone of the selected type is found on both sides and the first
                            // of that type is compared by number; a record lacking that phone type
                            // adds no entry.
                            var phones = _quaberiaRecord.Contact.Phones;

                            if (matchContactsOn == Objects.MatchContactsOn.DefaultPhoneNumber)
                            {
                                if (phones.Any(p => p.PhoneType == PhoneType.Default))
                                {
                                    var defaultPhoneNumber = phones.Where(p => p.PhoneType == PhoneType.Default).First();

                                    if (_xeroContactsCache.Values.Any(xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Default) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Default).First().PhoneNumber == defaultPhoneNumber.PhoneNumber))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Default) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Default).First().PhoneNumber == defaultPhoneNumber.PhoneNumber).ToList());
                                    }
                                }
                            }
                            else if (matchContactsOn == Objects.MatchContactsOn.MobilePhoneNumber)
                            {
                                if (phones.Any(p => p.PhoneType == PhoneType.Mobile))
                                {
                                    var mobileNumber = phones.Where(p => p.PhoneType == PhoneType.Mobile).First();

                                    if (_xeroContactsCache.Values.Any(xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Mobile) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Mobile).First().PhoneNumber == mobileNumber.PhoneNumber))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Mobile) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Mobile).First().PhoneNumber == mobileNumber.PhoneNumber).ToList());
                                    }
                                }
                            }
                            else
                            {
                                if (phones.Any(p => p.PhoneType == PhoneType.Fax))
                                {
                                    var faxNumber = phones.Where(p => p.PhoneType == PhoneType.Fax).First();

                                    if (_xeroContactsCache.Values.Any(xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Fax) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Fax).First().PhoneNumber == faxNumber.PhoneNumber))
                                    {
                                        matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(
                                            xc => xc.Phones.Any(p => p.PhoneType == PhoneType.Fax) &&
                                            xc.Phones.Where(p => p.PhoneType == PhoneType.Fax).First().PhoneNumber == faxNumber.PhoneNumber).ToList());
                                    }
                                }
                            }
                            break;

                        default:

                            // Fields without their own case, such as a name match, compare the
                            // contact name.
                            if (_xeroContactsCache.Values.Any(xc => xc.Name == GetNameFromXeroRecord(xeroRecord)))
                            {
                                matchContactsOnResults.Add(matchContactsOn, _xeroContactsCache.Values.Where(c => c.Name == GetNameFromXeroRecord(xeroRecord)).ToList());
                            }
                            break;
                    }
                }

                // A match needs a non-empty result for every selected field; if any field found
                // nothing, the cache is not consulted further and the base class decides.
                if (matchContactsOnResults.Count == MatchContactsOn.Count)
                {
                    List<Contact> matches = new List<Contact>();

                    // Let's see if we have an intersection
                    for (int j = 0; j < matchContactsOnResults.Count; j++)
                    {
                        // The first pass takes field 0's list as is; later passes narrow the
                        // running matches by the next field's list. All lists hold objects taken
                        // from the same cache values.
                        var currentResult = j == 0 ? matchContactsOnResults[MatchContactsOn[j]] : matches.Intersect(matchContactsOnResults[MatchContactsOn[j]]).ToList();

                        int next = j + 1;

                        // Trace with three fields: j=0 keeps list 0, j=1 intersects with list 1
                        // and, as 2 is the last index, with list 2, then stops. With one field,
                        // next is never the last index, so matches is just list 0.
                        if (next == matchContactsOnResults.Count - 1)
                        {
                            var nextResult = matchContactsOnResults[MatchContactsOn[next]];

                            matches = currentResult.Intersect(nextResult).ToList();

                            break;
                        }
                        else
                        {
                            matches = currentResult;
                        }
                    }

                    if (matches.Any())
                    {
                        // There might be multiple matches at this point, but we'll just use the first one for now..
                        contactNumber = matches.First().ContactNumber;
                        return true;
                    }
                }
            }

            // Reached when no fields are selected, a field found nothing, or the intersection is
            // empty.
            return base.MatchContactFromXeroRecord(xeroRecord, out contactNumber);
        }

        /// <summary>
        /// Decides whether an item must be sellable, purchasable or both from the kind of documents
        /// that use its code.
        /// </summary>
        private (bool isSoldRequired, bool isPurchasedRequired) GetRequiredItemType(string itemCode, IEnumerable<TQuaberia> documents)
        {
            var documentType = typeof(TQuaberia);
            if (documentType == typeof(XeroPurchaseOrder))
            {
                // Purchase orders only ever need a purchasable item, so the document scan is
                // skipped.
                return (false, true);
            }

            // Documents with no line items are skipped; only documents using this exact code
            // count.
            var documentsWithLineItem = documents.Where(d => d.LineItems != null && d.LineItems.Any(i => i.ItemCode == itemCode));

            bool isSoldRequired, isPurchasedRequired;

            if (documentType == typeof(XeroInvoice))
            {
                var invoices = documentsWithLineItem.Cast<XeroInvoice>();
                // Example: code used on one receivable and one payable invoice gives (true, true);
                // used only on receivable invoices gives (true, false).
                isSoldRequired = invoices.Any(i => i.Type == InvoiceType.AccountsReceivable);
                isPurchasedRequired = invoices.Any(i => i.Type == InvoiceType.AccountsPayable);
            }
            else if (documentType == typeof(XeroCreditNote))
            {
                var creditNotes = documentsWithLineItem.Cast<XeroCreditNote>();
                isSoldRequired = creditNotes.Any(i => i.Type == CreditNoteType.AccountsReceivable);
                isPurchasedRequired = creditNotes.Any(i => i.Type == CreditNoteType.AccountsPayable);
            }
            else
            {
                // Any other document type stops item creation; ProcessPage catches this and logs
                // it as a failed auto-create.
                throw new NotImplementedException("The '" + documentType.Name + "' document type is not currently supported when auto creating items");
            }

            return (isSoldRequired, isPurchasedRequired);
        }

        /// <summary>
        /// Builds the item to send: only the code plus whatever is missing, so an existing item is
        /// updated with just the flags and details it lacks.
        /// </summary>
        public Item LineItemToItem(LineItem lineItem, Item existingItem, bool isSoldRequired, bool isPurchasedRequired)
        {
            var existingItemFound = existingItem != null;

            var item = new Item()
            {
                Code = lineItem.ItemCode,
            };

            if (!existingItemFound)
            {
                Parent.Log.Debug("No item was found in Xero with code '" + lineItem.ItemCode + "', it will be auto created.");
                // The name is set only for new items; updates keep the name already in Xero.
                item.Name = lineItem.Description;
            }

            // Example: an existing item already sold but not purchased, with both needed, skips
            // this block and only gets the purchase fields below.
            if (isSoldRequired && (existingItem == null || existingItem.IsSold != true))
            {
                if (existingItemFound)
                {
                    Parent.Log.Debug("An item was found in Xero with code '" + lineItem.ItemCode + "', but it is not marked as sellable. It will be automatically updated.");
                }

                // Sales details come from the line item, and a missing unit amount becomes 0.
                item.IsSold = true;
                item.Description = lineItem.Description;
                item.SalesDetails = new SalesDetails()
                {
                    AccountCode = lineItem.AccountCode,
                    TaxType = lineItem.TaxType,
                    UnitPrice = lineItem.UnitAmount.GetValueOrDefault()
                };
            }

            if (isPurchasedRequired && (existingItem == null || existingItem.IsPurchased != true))
            {
                if (existingItemFound)
                {
                    Parent.Log.Debug("An item was found in Xero with code '" + lineItem.ItemCode + "', but it is not marked as purchasable. It will be automatically updated.");
                }

                item.IsPurchased = true;
                item.PurchaseDescription = lineItem.Description;
                // The line's account code is used as the cost of goods sold account, with the same
                // description, tax type and unit price handling as the sales side.
                item.PurchaseDetails = new PurchaseDetails()
                {
                    COGSAccountCode = lineItem.AccountCode,
                    TaxType = lineItem.TaxType,
                    UnitPrice = lineItem.UnitAmount.GetValueOrDefault()
                };
            }

            return item;
        }
    }
}
