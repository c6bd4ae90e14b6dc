/*
 * Prepares contact records for upload to the accounting API, then imports each contact's addresses
 * and contact persons as separate sub-resources. Initialise builds the lookups that the other
 * methods share, and Deinitialise sets them to null, so SetRecordId, ProcessRecord and
 * ProcessRelatedRecords rely on running between those two calls. SetRecordId tries to match an
 * existing contact. ProcessRecord fills in a default contact type and reference, and replaces
 * nested currency, ledger account, tax rate and price type objects with their IDs; it logs an
 * error and returns false when a lookup finds nothing. ProcessRelatedRecords then uploads
 * addresses and persons against the id of the uploaded contact, and subclasses supply the contact
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Common;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Helpers;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne
{
    [Serializable]
    public abstract class SageOneBaseContactImport : SageOneBaseImport<Contact>
    {
        /// <summary>
        /// These lookups turn names, codes and nested objects into IDs. They are created in
        /// Initialise and nulled in Deinitialise, so they can only be used between those calls.
        /// </summary>
        private AddressLookup _addressLookup;
        private ContactLookup _contactLookup;
        private ContactPersonLookup _contactPersonLookup;
        private LedgerAccountLookup _ledgerAccountLookup;
        private ProductSalesPriceTypeLookup _productSalesPriceTypeLookup;
        private TaxRateLookup _taxRateLookup;

        #region Settings
        /// <summary>
        /// These settings are passed to ContactHelper.GenerateReference when a new contact arrives
        /// without a reference. ExpandableObjectConverter lets a property grid expand them in
        /// place.
        /// </summary>
        [Category("Contact Settings")]
        [DisplayName("Auto Generate References")]
        [Description("Automatically generate a reference based on the data provided.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AutoGenerateReferenceSettings ReferenceGenerationSettings { get; set; }
        #endregion

        /// <summary>
        /// The resource name goes to the base class, the reference settings start at their
        /// defaults, and PreventReprocessing is switched off.
        /// </summary>
        public SageOneBaseContactImport(string resource)
            : base(resource)
        {
            this.ReferenceGenerationSettings = new AutoGenerateReferenceSettings();
            this.PreventReprocessing = false;
        }

        protected override void Initialise()
        {
            this._addressLookup = new AddressLookup(Client);
            // The contact lookup is built with the subclass's contact type, and SetRecordId
            // matching and reference generation both go through it.
            this._contactLookup = new ContactLookup(Client, GetContactType());
            this._contactPersonLookup = new ContactPersonLookup(Client);
            // This one lookup covers every ledger area, so it resolves both the default sales and
            // the default purchase ledger accounts in ProcessRecord.
            this._ledgerAccountLookup = new LedgerAccountLookup(Client, LedgerAccountAreaEnum.all);
            this._productSalesPriceTypeLookup = new ProductSalesPriceTypeLookup(Client);
            this._taxRateLookup = new TaxRateLookup(Client);
        }

        protected override void Deinitialise()
        {
            this._addressLookup = null;
            this._contactLookup = null;
            this._contactPersonLookup = null;
            this._ledgerAccountLookup = null;
            this._productSalesPriceTypeLookup = null;
            this._taxRateLookup = null;
        }

        /// <summary>
        /// The value is used to build the contact lookup and to fill the default contact_type_ids.
        /// </summary>
        protected abstract ContactTypeIdEnum GetContactType();

        /// <summary>
        /// This returns "contacts" whatever resource string was passed to the constructor.
        /// </summary>
        protected override string GetResource()
        {
            return "contacts";
        }

        /// <summary>
        /// Only records without an id are matched. The match uses reference, external id, name and
        /// the main contact person's email, which is empty when there is no main person, all scoped
        /// to the parent's Id.
        /// </summary>
        protected override void SetRecordId(Contact record)
        {
            if (String.IsNullOrEmpty(record.id))
            {
                string email = record.main_contact_person != null ? record.main_contact_person.email : string.Empty;
                record.id = ContactHelper.MatchContact(this._contactLookup, base.Parent.Id, record.reference, record.external_id, record.name, email);
            }
        }

        protected override bool ProcessRecord(Contact record)
        {
            // A default type is applied only when contact_types is null and contact_type_ids is
            // null or empty. For example, an empty array becomes a one-element array holding the
            // enum's name from ToString.
            if (record.contact_types == null && (record.contact_type_ids == null || record.contact_type_ids.Length == 0))
                record.contact_type_ids = new string[] { this.GetContactType().ToString() };

            // Auto-generate reference if one was not provided
            if (String.IsNullOrEmpty(record.id) && String.IsNullOrEmpty(record.reference))
            {
                // A reference is generated only for records that are still new after SetRecordId
                // and have no reference. The contact person name falls back to an empty string
                // when there is no main person.
                string contactPerson = record.main_contact_person != null ? record.main_contact_person.name : string.Empty;
                record.reference = ContactHelper.GenerateReference(this._contactLookup, record.name, contactPerson, this.ReferenceGenerationSettings);
            }

            // Set currency to just ID (if there is an ID)
            if (String.IsNullOrEmpty(record.currency_id) && record.currency != null)
                record.currency_id = record.currency.id;
            // An existing currency_id takes precedence over currency.id. The currency object is
            // cleared in either case, so only the id is sent.
            if (record.currency != null)
                record.currency = null; // remove rest of currency for upload

            // Convert ISO country code to its ID
            if (record.main_address != null)
                ContactHelper.ProcessAddressForUpload(record.main_address);
            // The delivery address gets the same conversion as the main address, and each is
            // handled only when present.
            if (record.delivery_address != null)
                ContactHelper.ProcessAddressForUpload(record.delivery_address);

            // Get array of IDs of contact person types
            if (record.main_contact_person != null)
            {
                // Explicit type IDs take precedence; they are derived from the nested
                // contact_person_types only when none were given.
                if (record.main_contact_person.contact_person_type_ids == null || record.main_contact_person.contact_person_type_ids.Length == 0)
                    if (record.main_contact_person.contact_person_types != null)
                        record.main_contact_person.contact_person_type_ids = (from cpt in record.main_contact_person.contact_person_types
                                                                              select cpt.id).ToArray();
            }

            // Set ledger accounts to just IDs (if there is an existing ID)
            if (String.IsNullOrEmpty(record.default_sales_ledger_account_id) && record.default_sales_ledger_account != null)
            {
                // On a failed resolution the error names both the nominal code and the name, and
                // returning false rejects the whole record before upload.
                record.default_sales_ledger_account_id = this._ledgerAccountLookup.GetLedgerAccountId(record.default_sales_ledger_account);
                if (String.IsNullOrEmpty(record.default_sales_ledger_account_id))
                {
                    this.LogError(record, string.Format("No matching ledger account was found in {0} with nominal code {1} or name '{2}'.", "Sage Business Cloud Accounting",
                        record.default_sales_ledger_account.nominal_code, record.default_sales_ledger_account.name));
                    return false;
                }
            }
            // If the nested tax rate already carries an id, it is copied directly; otherwise the
            // tax rate lookup resolves it, and no match rejects the record.
            if (String.IsNullOrEmpty(record.default_sales_tax_rate_id) && record.default_sales_tax_rate != null)
            {
                if (String.IsNullOrEmpty(record.default_sales_tax_rate.id))
                {
                    record.default_sales_tax_rate_id = this._taxRateLookup.GetTaxRateId(record.default_sales_tax_rate);
                    if (String.IsNullOrEmpty(record.default_sales_tax_rate_id))
                    {
                        this.LogError(record, string.Format("No matching tax rate was found in {0} with name '{1}'.", "Sage Business Cloud Accounting",
                            record.default_sales_tax_rate.name));
                        return false;
                    }
                }
                else
                    record.default_sales_tax_rate_id = record.default_sales_tax_rate.id;
            }
            // This follows the same rule as the sales ledger account: the lookup runs only when no
            // id was given, and a miss rejects the record.
            if (String.IsNullOrEmpty(record.default_purchase_ledger_account_id) && record.default_purchase_ledger_account != null)
            {
                record.default_purchase_ledger_account_id = this._ledgerAccountLookup.GetLedgerAccountId(record.default_purchase_ledger_account);
                if (String.IsNullOrEmpty(record.default_purchase_ledger_account_id))
                {
                    this.LogError(record, string.Format("No matching ledger account was found in {0} with nominal code {1} or name '{2}'.", "Sage Business Cloud Accounting",
                        record.default_purchase_ledger_account.nominal_code, record.default_purchase_ledger_account.name));
                    return false;
                }
            }

            // Get product sales price type ID
            if (String.IsNullOrEmpty(record.product_sales_price_type_id) && record.product_sales_price_type != null)
            {
                // The price type is matched by name alone. A null result rejects the record.
                var pspt = this._productSalesPriceTypeLookup.GetProductSalesPriceTypeByName(record.product_sales_price_type.name);
                if (pspt != null)
                    record.product_sales_price_type_id = pspt.id;
                else
                {
                    this.LogError(record, string.Format("No matching product sales price type was found in {0} with name '{1}'.", "Sage Business Cloud Accounting",
                        record.product_sales_price_type.name));
                    return false;
                }
            }

            // Reaching this point means every nested reference that was present has been resolved
            // to an id.
            return true;
        }

        /// <summary>
        /// Runs with both the submitted record and the upload result, and uses result.id as the
        /// owning contact. Each address or person is wrapped in its own try/catch, so one failure
        /// is logged and the loop carries on. The result lists hold only the items that were
        /// imported.
        /// </summary>
        protected override void ProcessRelatedRecords(Contact record, Contact result)
        {
            #region Addresses
            if (record.addresses != null)
            {
                result.addresses = new List<Address>();
                foreach (Api.Objects.Contact.Address address in record.addresses)
                {
                    try
                    {
                        // An address without a name is logged and skipped, and it is left out of
                        // result.addresses.
                        if (String.IsNullOrEmpty(address.name))
                        {
                            base.Parent.Log.Error("A name must be specified on an address");
                            continue;
                        }

                        address.contact_id = result.id;
                        // An unset is_main_address is sent as false.
                        if (!address.is_main_address.HasValue)
                            address.is_main_address = false;
                        ContactHelper.ProcessAddressForUpload(address);
                        if (String.IsNullOrEmpty(address.id))
                            address.id = this._addressLookup.GetAddressId(address);

                        Api.Objects.Contact.Address adddressResult = this.Import(address, "addresses");
                        result.addresses.Add(adddressResult);
                        // Adding the imported address to the cache lets contact persons processed
                        // later in this method resolve to it through GetAddressId.
                        this._addressLookup.UpdateCache(adddressResult);
                    }
                    catch (Exception ex)
                    {
                        base.Parent.Log.Error(String.Format("Failed to create/update the address with name '{0}': {1}", address.name, ex.Message));
                    }
                }
            }
            #endregion

            #region Contact Persons
            // always import the main contact person first, if one is specified
            if (record.contact_persons != null)
            {
                // Sorting by is_main_contact in descending order puts true before false. The
                // reordered list is written back to record.contact_persons.
                record.contact_persons = record.contact_persons.OrderByDescending(c => c.is_main_contact).ToList();

                result.contact_persons = new List<ContactPerson>();
                foreach (ContactPerson person in record.contact_persons)
                {
                    try
                    {
                        if (String.IsNullOrEmpty(person.name))
                        {
                            base.Parent.Log.Error("A name must be specified on a contact person");
                            continue;
                        }

                        // Check the address
                        if (String.IsNullOrEmpty(person.address_id))
                        {
                            // The person's address id is resolved in this order: an existing
                            // address_id, then the nested address's own id, then a lookup of the
                            // nested address with contact_id set to this contact. If there is no
                            // nested address, the contact's main address id from the result is
                            // used.
                            if (person.address != null)
                            {
                                if (!string.IsNullOrEmpty(person.address.id))
                                    person.address_id = person.address.id;
                                else
                                {
                                    person.address.contact_id = result.id;
                                    person.address_id = this._addressLookup.GetAddressId(person.address);
                                }
                            }
                            else
                                person.address_id = result.main_address.id;
                        }

                        // Get array of IDs of contact person types
                        if (person.contact_person_type_ids == null || person.contact_person_type_ids.Length == 0)
                            if (person.contact_person_types != null)
                                person.contact_person_type_ids = (from cpt in person.contact_person_types
                                                                  select cpt.id).ToArray();

                        // Find matching person
                        if (String.IsNullOrEmpty(person.id))
                            person.id = this._contactPersonLookup.GetContactPersonIdByEmail(person);

                        // Automatically set contactable
                        if (String.IsNullOrEmpty(person.id))
                            if (!person.contactable.HasValue)
                                person.contactable = false;

                        // Before this call, a person who was not matched by email has contactable
                        // defaulted to false if it was unset. The value returned by the import,
                        // not the input, is added to result.contact_persons.
                        ContactPerson personResult = this.Import(person, "contact_persons");
                        result.contact_persons.Add(personResult);
                    }
                    catch (Exception ex)
                    {
                        // Failures here are logged with the person's name, and processing moves on
                        // to the next person.
                        base.Parent.Log.Error(String.Format("Failed to create/update the contact person with name '{0}': {1}", person.name, ex.Message));
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// The identifier prefers the reference, then the name, then the base identifier. For
        /// example, an empty reference with the name "Acme" gives "contact with name 'Acme'".
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Contact record)
        {
            if (!string.IsNullOrEmpty(record.reference))
                return String.Format("contact with reference '{0}'", record.reference);
            if (!string.IsNullOrEmpty(record.name))
                return String.Format("contact with name '{0}'", record.name);
            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
