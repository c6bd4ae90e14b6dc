/*
 * Resolves or generates a Xero contact number for each record before upload, keeping new numbers
 * distinct from those already in Xero and from those handed out earlier in the same run.
 * Initialise validates the generation settings and loads every Xero contact that has a contact
 * number, archived ones included, into _xeroContactsCache. ProcessRecord then keeps an existing
 * contact ID or number, reuses a number matched by ID, or builds one from a naming convention plus
 * a counter, parking new numbers in _tmpXeroContactsCache. UploadRecords runs the base upload and
 * then PostUploadRecords, which moves numbers of successfully uploaded records into the main
 * cache. Initialise must run before ProcessRecord, since it creates both caches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Numerics;

using Xero.Api.Core.Model;
using Xero.Api.Core.Model.Status;
using Xero.Api.Core.Model.Types;

using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.Interfaces;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Subclasses map their record types onto contact fields through the abstract accessors, so the
    /// same numbering logic serves contacts and records that carry a contact.
    /// </summary>
    public abstract class BaseXeroContactUpload<TQuaberia, TXero> : BaseXeroUpload<TQuaberia, TXero>
        where TQuaberia : global::Xero.Api.Common.CoreData, global::Xero.Api.Common.IHasId, IHasExternalId
        where TXero : global::Xero.Api.Common.CoreData
    {
        /// <summary>
        /// Both caches are keyed by the number after ContactHelper.FormatXeroContactNumber, so
        /// every lookup formats its candidate the same way first.
        /// </summary>
        protected Dictionary<string, Contact> _xeroContactsCache;
        /// <summary>
        /// Holds numbers assigned during processing but not yet confirmed by an upload, so two
        /// records in one batch are never given the same generated number.
        /// </summary>
        protected Dictionary<string, Contact> _tmpXeroContactsCache;

        protected abstract Guid GetIdFromQuaberiaRecord(TQuaberia quaberiaRecord);

        protected abstract string GetContactIdFromXeroRecord(TXero xeroRecord);
        protected abstract string GetContactNumberFromXeroRecord(TXero xeroRecord);
        protected abstract string GetNameFromXeroRecord(TXero xeroRecord);
        protected abstract string GetFirstNameFromXeroRecord(TXero xeroRecord);
        protected abstract string GetLastNameFromXeroRecord(TXero xeroRecord);
        protected abstract List<ContactPerson> GetContactPersonsFromXeroRecord(TXero xeroRecord);
        protected abstract List<Address> GetAddressesFromXeroRecord(TXero xeroRecord);
        /// <summary>
        /// The only way a resolved or generated number reaches the outgoing record; every
        /// successful path through ProcessRecord ends here.
        /// </summary>
        protected abstract void SetContactNumber(TQuaberia quaberiaRecord, TXero xeroRecord, string contactNumber);

        [Category("Contact Settings")]
        [DisplayName("Contact Number Field")]
        [Description("Optionally select to use either the contact number or account number to match contacts. Please note, if you select the AccountNumber option that the contact number will be updated with the account number.")]
        public ContactNumberField Field { get; set; }

        /// <summary>
        /// Created with a default instance so Initialise and ProcessRecord can read it without a
        /// null check.
        /// </summary>
        [Category("Contact Settings")]
        [DisplayName("Auto Generate Contact Numbers")]
        [Description("Optionally automatically generate contact numbers in Xero.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ContactNumberGenerationSettings AutoGenerateContactNumbersSettings { get; set; } = new ContactNumberGenerationSettings();

        public BaseXeroContactUpload(string dataType) : base(dataType) { }

        /// <summary>
        /// Returns null when the Xero record is not itself a Contact; such entries still reserve
        /// their key in the caches.
        /// </summary>
        protected virtual Contact GetContact(TXero xeroRecord) { return xeroRecord as Contact; }

        protected virtual bool AutoGenerateContactNumbers()
        {
            return AutoGenerateContactNumbersSettings.Enabled;
        }

        /// <summary>
        /// Searches only contacts loaded in Initialise or confirmed by PostUploadRecords, not
        /// pending numbers; the first cached contact with the same ID and a non-empty number wins,
        /// otherwise it returns false with an empty number.
        /// </summary>
        protected virtual bool MatchContactFromQuaberiaRecord(TQuaberia quaberiaRecord, out string contactNumber)
        {
            contactNumber = "";

            var id = GetIdFromQuaberiaRecord(quaberiaRecord);

            if (_xeroContactsCache.Values.Any(xc => xc.Id == id && !string.IsNullOrEmpty(xc.ContactNumber)))
            {
                contactNumber = _xeroContactsCache.Values.Where(xc => xc.Id == id && !string.IsNullOrEmpty(xc.ContactNumber)).First().ContactNumber;
                _log.Debug($"Found Xero contact number '{contactNumber}' from Xero matching ID: {quaberiaRecord.Id}", Quaberia.Core.Objects.LogLevelEnum.Task);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Never matches here; subclasses may override to match on data carried by the Xero record.
        /// </summary>
        protected virtual bool MatchContactFromXeroRecord(TXero xeroRecord, out string contactNumber)
        {
            contactNumber = "";

            return false;
        }

        /// <summary>
        /// Runs only when auto-generation is enabled. Records that failed validation are skipped,
        /// so their pending numbers are dropped by the final Clear and can be generated again in a
        /// later batch.
        /// </summary>
        protected virtual void PostUploadRecords(IEnumerable<TXero> results)
        {
            if (AutoGenerateContactNumbersSettings.Enabled)
            {
                foreach (var r in results.Where(r => r.ValidationStatus != ValidationStatus.Error))
                {
                    var ccn = GetContactNumberFromXeroRecord(r);
                    if (string.IsNullOrEmpty(ccn))
                    {
                        continue;
                    }
                    ccn = ContactHelper.FormatXeroContactNumber(ccn);

                    // Promotes a number only if it is still pending, so numbers supplied by the
                    // data or already in Xero are not added twice.
                    if (!_xeroContactsCache.ContainsKey(ccn) && _tmpXeroContactsCache.ContainsKey(ccn))
                    {
                        _xeroContactsCache.Add(ccn, GetContact(r));
                        _tmpXeroContactsCache.Remove(ccn);
                    }
                }

                _tmpXeroContactsCache.Clear();
            }
        }

        protected override void Initialise()
        {
            // Invalid generation settings stop the task before any Xero data is fetched.
            if (!AutoGenerateContactNumbersSettings.Validate(out var errMsg))
            {
                throw new Exception(errMsg);
            }
            
            _xeroContactsCache = new Dictionary<string, Contact>();
            _tmpXeroContactsCache = new Dictionary<string, Contact>();

            // The filter asks Xero only for contacts with a contact number; Dictionary.Add throws
            // if two of them format to the same key.
            foreach (var xc in XeroApiHelper.GetData<global::Xero.Api.Core.Endpoints.IContactsEndpoint, global::Xero.Api.Core.Endpoints.ContactsEndpoint, Contact, global::Xero.Api.Core.Response.ContactsResponse>(Parent.Progress, Parent.Log, () => { return XeroApi.Contacts.IncludeArchived(true); }, "ContactNumber != null && ContactNumber != \"\""))
            {
                _xeroContactsCache.Add(ContactHelper.FormatXeroContactNumber(xc.ContactNumber), xc);
            }
        }
        
        protected override void ProcessRecord(TQuaberia quaberiaRecord, TXero xeroRecord)
        {
            var contactId = GetContactIdFromXeroRecord(xeroRecord);
            var contactNumber = GetContactNumberFromXeroRecord(xeroRecord);
                        
            // A contact ID equal to the empty GUID counts as no ID. With generation off and
            // neither value present, nothing can be assigned, so the record is left unchanged.
            if (!AutoGenerateContactNumbers() && (string.IsNullOrEmpty(contactId) || contactId == Guid.Empty.ToString()) && string.IsNullOrEmpty(contactNumber))
            {
                _log.Warning($"Auto Generate Contact Numbers is disabled and no contact number or id is present for {GetFriendlyRecordId(quaberiaRecord)}.");
                return;
            }

            // A record already linked by contact ID keeps its current number and reserves nothing
            // in the caches.
            if (!string.IsNullOrEmpty(contactId) && contactId != Guid.Empty.ToString())
            {
                return;
            }

            if (string.IsNullOrEmpty(contactNumber))
            {
                // A failed match sets contactNumber back to an empty string before the next
                // attempt, via the out parameter.
                if (MatchContactFromQuaberiaRecord(quaberiaRecord, out contactNumber))
                {
                    SetContactNumber(quaberiaRecord, xeroRecord, contactNumber);
                    return;
                }
                else if (MatchContactFromXeroRecord(xeroRecord, out contactNumber))
                {
                    SetContactNumber(quaberiaRecord, xeroRecord, contactNumber);
                    return;
                }
                else if(AutoGenerateContactNumbers())
                {
                    var alphaLen = AutoGenerateContactNumbersSettings.AlphabeticLength;
                    var numLen = AutoGenerateContactNumbersSettings.NumericLength;
                    var toStrip = AutoGenerateContactNumbersSettings.ToPurge;
                    var convention = AutoGenerateContactNumbersSettings.Convention;
                    var mask = (string)AutoGenerateContactNumbersSettings.Mask;
            
                    var alpha = "";
                    var num = "";

                    // Each convention fills alpha with one source value; when that value is
                    // missing, alpha stays empty and the warning below ends processing.
                    switch (convention)
                    {
                        case ContactNumberGenerationConvention.FirstNameLastName:
                        case ContactNumberGenerationConvention.LastNameFirstName:
                            var first = GetFirstNameFromXeroRecord(xeroRecord);
                            var last = GetLastNameFromXeroRecord(xeroRecord);
                            if (!string.IsNullOrEmpty(first) || !string.IsNullOrEmpty(last))
                            {
                                // For example first "Ann" and last "Lee" give "AnnLee" under
                                // FirstNameLastName and "LeeAnn" under LastNameFirstName; a
                                // missing part contributes nothing.
                                alpha = convention == ContactNumberGenerationConvention.FirstNameLastName ? first + last : last + first;
                            }
                            break;
                        case ContactNumberGenerationConvention.ContactPersonFirstNameLastName:
                        case ContactNumberGenerationConvention.ContactPersonLastNameFirstName:
                            // Only the first contact person is used, even when several exist.
                            var cps = GetContactPersonsFromXeroRecord(xeroRecord);
                            if (cps.Any())
                            {
                                var cp = cps.First();
                                var cpfn = cp.FirstName;
                                var cpln = cp.LastName;
                                if (!string.IsNullOrEmpty(cpfn) || !string.IsNullOrEmpty(cpln))
                                {
                                    alpha = convention == ContactNumberGenerationConvention.ContactPersonFirstNameLastName ? cpfn + cpln : cpln + cpfn;
                                }
                            }
                            break;
                        case ContactNumberGenerationConvention.PostalBoxOfficeAddressLine1:
                        case ContactNumberGenerationConvention.PostalBoxOfficePostalCode:
                            var adds = GetAddressesFromXeroRecord(xeroRecord);
                            // Only the first address of type PostOfficeBox is considered; other
                            // address types are ignored.
                            if (adds.Any(a => a.AddressType == AddressType.PostOfficeBox))
                            {
                                var add = adds.Where(a => a.AddressType == AddressType.PostOfficeBox).First();
                                var al1 = add.AddressLine1;
                                var pc = add.PostalCode;
                                if (!string.IsNullOrEmpty(al1) || !string.IsNullOrEmpty(pc))
                                {
                                    alpha = convention == ContactNumberGenerationConvention.PostalBoxOfficeAddressLine1 ? al1 : pc;
                                }
                            }
                            break;
                        // Covers every other convention by using the contact's name.
                        default:
                            alpha = GetNameFromXeroRecord(xeroRecord);
                            break;
                    }
                    
                    if (string.IsNullOrEmpty(alpha))
                    {
                        _log.Warning($"The auto generate contact numbers settings are configured to use the convention, '{convention}', but no value was present in the data provided.");
                        return;
                    }

                    // Each ToPurge string is removed wherever it occurs, before the length is
                    // checked.
                    foreach (var ts in toStrip)
                    {
                        alpha = alpha.Replace(ts, "");
                    }

                    // Keeps the total length fixed: with AlphabeticLength 4 and NumericLength 3,
                    // "Li" raises the numeric part to 5 digits, while "Johnson" is cut to "John".
                    if (alpha.Length < alphaLen)
                    {
                        numLen += alphaLen - alpha.Length;
                    }
                    else if (alpha.Length > alphaLen)
                    {
                        alpha = alpha.Substring(0, AutoGenerateContactNumbersSettings.AlphabeticLength);
                    }
            
                    // With numLen 3 the limit is 999, so the loop tries 001 up to 998, zero-padded
                    // to numLen digits.
                    var max = BigInteger.Parse(new string('9', numLen));

                    for (BigInteger i = 1; i < max; i++)
                    {
                        var n = i.ToString().PadLeft(numLen, '0');
                        // The candidate is formatted before lookup because both caches hold
                        // formatted keys.
                        var potentialCN = ContactHelper.FormatXeroContactNumber(mask + alpha + n);

                        // The first counter value free in both Xero's numbers and this run's
                        // pending numbers is taken; if none is free, num stays empty and the
                        // number is mask plus alpha alone.
                        if (!_xeroContactsCache.ContainsKey(potentialCN) && !_tmpXeroContactsCache.ContainsKey(potentialCN))
                        {
                            num = n;
                            break;
                        }
                    }

                    // For example mask "C", alpha "JOHN" and counter "001" yield the formatted
                    // form of "CJOHN001".
                    contactNumber = ContactHelper.FormatXeroContactNumber(mask + alpha + num);
                }
            }
            
            // Reached both when the record already carried a number and after generation; an
            // existing number is passed through unchanged.
            SetContactNumber(quaberiaRecord, xeroRecord, contactNumber);

           var contactKey = ContactHelper.FormatXeroContactNumber(contactNumber);
           // Reserving the key makes later records in the same batch skip this number; keys
           // already known in either cache are not added again.
           if (_xeroContactsCache != null && !_xeroContactsCache.ContainsKey(contactKey) && _tmpXeroContactsCache != null && !_tmpXeroContactsCache.ContainsKey(contactKey))
            {
                _tmpXeroContactsCache.Add(contactKey, GetContact(xeroRecord));
            }
        }
        
        protected override IEnumerable<TXero> UploadRecords(IEnumerable<TXero> records)
        {
            // PostUploadRecords must follow the base upload because it relies on each result's
            // ValidationStatus to decide which pending numbers become permanent.
            var results = base.UploadRecords(records);
            PostUploadRecords(results);
            return results;
        }
    }
}
