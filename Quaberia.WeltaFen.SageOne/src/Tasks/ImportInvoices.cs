/*
 * Provides the shared import steps for invoice-like Sage records of type T; each concrete task
 * supplies the contact type, the ledger account area, the line array and the resource name.
 * Initialise builds lookups for contacts, ledger accounts, products, services and tax rates, the
 * per-record methods read them, and Deinitialise drops them, so records can only be processed
 * between those two calls. ProcessRecord resolves the contact, fills a missing date, currency and
 * status, then hands each line to ProcessItem and stops at the first failure. IsDuplicate adds a
 * reference search against Sage to the base check, and VerifyRecordWasCreated pages through Sage
 * results to find the newest record matching contact, date and reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Invoice;
using WeltaFen.SageOne.Helpers;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// Subclasses pass their resource name to the constructor and implement GetContactType,
    /// GetInvoiceLines and GetLedgerAccountAreaEnum; the concrete tasks in this code also override
    /// GetCollection and GetResource.
    /// </summary>
    [Serializable]
    public abstract class ImportInvoices<T> : SageOneBaseImport<T> where T : BaseSageOneInvoiceObject, new()
    {
        #region Setting Properties

        /// <summary>
        /// When true, IsDuplicate also queries Sage for a record with the same reference; a record
        /// with no reference is not checked this way. The constructor sets it to true.
        /// </summary>
        [Category("Sage Business Cloud Accounting Settings")]
        [DisplayName("Check References")]
        [Description("Set to true to prevent records being imported where another record already exists in Sage with the same reference and type.")]
        public bool CheckReferences { get; set; }

        #endregion

        #region Other Properties

        /// <summary>
        /// These lookups are created in Initialise and set to null in Deinitialise, and
        /// ProcessRecord and ProcessItem dereference them, so they are only usable between those
        /// two calls. The sales invoice and sales credit note tasks also use _taxRateLookup
        /// directly for the shipping tax rate.
        /// </summary>
        protected ContactLookup _contactLookup;
        protected LedgerAccountLookup _ledgerAccountLookup;
        protected ProductLookup _productLookup;
        protected ServiceLookup _serviceLookup;
        protected TaxRateLookup _taxRateLookup;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The resource name goes to the base import; the concrete tasks pass the same string their
        /// GetResource returns.
        /// </summary>
        public ImportInvoices(string resource) : base(resource)
        {
            // Both switches start on; CheckReferences can be turned off in settings to skip the
            // extra Sage query in IsDuplicate.
            PreventReprocessing = true;

            CheckReferences = true;
        }

        #endregion

        #region Initialisation & Deinitialisation Functions

        protected override void Initialise()
        {
            // The contact lookup is created with the subclass's contact type (CUSTOMER for the
            // sales tasks, VENDOR for the purchase tasks), and the ledger account lookup with its
            // area (sales or expenses).
            _contactLookup = new ContactLookup(Client, GetContactType());
            _ledgerAccountLookup = new LedgerAccountLookup(Client, GetLedgerAccountAreaEnum());
            _productLookup = new ProductLookup(Client);
            _serviceLookup = new ServiceLookup(Client);
            _taxRateLookup = new TaxRateLookup(Client);
        }

        protected override void Deinitialise()
        {
            _contactLookup = null;
            _ledgerAccountLookup = null;
            _productLookup = null;
            _serviceLookup = null;
            _taxRateLookup = null;
        }

        #endregion

        #region Protected Abstract Functions

        /// <summary>
        /// GetContactType chooses the contact type for the contact lookup and for the 'no matching'
        /// error text; GetInvoiceLines returns the array ProcessRecord walks;
        /// GetLedgerAccountAreaEnum selects the ledger account area used when matching lines.
        /// </summary>
        protected abstract ContactTypeIdEnum GetContactType();
        protected abstract InvoiceLine[] GetInvoiceLines(T record);
        protected abstract LedgerAccountAreaEnum GetLedgerAccountAreaEnum();

        #endregion

        #region Protected Functions

        protected override bool IsDuplicate(T record, out string error)
        {
            // The base check runs first, and the reference query only runs when it did not already
            // report a duplicate, so the base error is kept in that case.
            var isDuplicate = base.IsDuplicate(record, out error);

            // Check if the imported record has a reference and check to see whether the duplicate check is turned on.
            if (!isDuplicate && CheckReferences && !string.IsNullOrEmpty(record.reference))
            {
                // Add query string parameters to search by the record's reference.
                NameValueCollection parameters = new NameValueCollection {
                    {"attributes", "id,reference"},
                    {"search", record.reference}
                };

                // Query Sage to see if there are any record with the same reference and type.
                var existingRecords = Client.Get<ListResponse<T>>(GetResource(), parameters);
                // This filter keeps only items whose reference equals the record's exactly
                // (ordinal and case-sensitive), so results the search returns for other references
                // do not count as duplicates. Only id and reference are requested, which is all
                // the comparison and the error message use.
                var matchingRecords = existingRecords.items.Where(r => r.reference == record.reference).ToList();

                // Check if we have found any records.
                if (matchingRecords.Count > 0)
                {
                    // The count check above guarantees FirstOrDefault returns a record here; the
                    // error reports the first match's Sage id.
                    error = $"The reference '{record.reference}' already exists (Sage Business Cloud Accounting ID: {matchingRecords.FirstOrDefault().id}).";
                    isDuplicate = true;
                }
            }

            return isDuplicate;
        }

        /// <summary>
        /// Returns false and logs an error as soon as a value cannot be resolved; fields filled
        /// before that point stay changed on the record. In every step, an id given directly is
        /// kept and the nested object is used only when the id is empty.
        /// </summary>
        protected override bool ProcessRecord(T record)
        {
            // Check that we have already got a contact id.
            if (string.IsNullOrEmpty(record.contact_id))
            {
                // Check whether we have a contact object with an exisiting id.
                if (record.contact != null && !string.IsNullOrEmpty(record.contact.id))
                {
                    // Fall back to the contact id.
                    record.contact_id = record.contact.id;
                }
                else
                {
                    // Work out what we should use to match a contact.
                    var contactReference = string.IsNullOrEmpty(record.contact_reference) ? record.contact != null ? record.contact.reference : string.Empty : record.contact_reference;
                    // Each value prefers the flat field, then the nested contact, then empty: with
                    // contact_reference empty and contact.reference 'C01' the reference is 'C01',
                    // and with contact null as well it is string.Empty. The external id comes only
                    // from the nested contact.
                    var contactName = string.IsNullOrEmpty(record.contact_name) ? record.contact != null ? record.contact.name : string.Empty : record.contact_name;
                    var externalId = record.contact != null ? record.contact.external_id : string.Empty;

                    // Lookup the contact id based on reference, external id or name.
                    record.contact_id = ContactHelper.MatchContact(_contactLookup, Parent.Id, contactReference, externalId, contactName);

                    // Check to see if we've found a contact in the lookup that matches and if not error.
                    if (string.IsNullOrEmpty(record.contact_id))
                    {
                        // The contact type is written in lower case, so VENDOR appears as 'vendor'
                        // and CUSTOMER as 'customer'.
                        LogError(record, $"No matching {_contactLookup.ContactType.ToString().ToLower()} was found in Sage Business Cloud Accounting.");

                        return false;
                    }
                }
            }

            // Check if we have a date, else set the current date.
            if (!record.date.HasValue)
            {
                // A missing date becomes today's date at midnight; VerifyRecordWasCreated later
                // reads date.Value to build its date filter.
                record.date = DateTime.Today;
            }

            // Check that the currency object is not null and fall back to the currency id.
            if (string.IsNullOrEmpty(record.currency_id) && record.currency != null)
            {
                // The currency object's id is used only when no currency_id was given.
                record.currency_id = record.currency.id;
            }

            // Check that the status object is not null and fall back to the status id.
            if (string.IsNullOrEmpty(record.status_id) && record.status != null)
            {
                // The status object's id is likewise used only when status_id is empty.
                record.status_id = record.status.id;
            }

            // Loop through the invoice lines processing them. Return false on the first error with an item.
            foreach (var item in GetInvoiceLines(record))
            {
                // Process this specific item.
                if (!ProcessItem(record, item))
                {
                    // Lines after the first failing one are left unprocessed, and the record
                    // fails.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves one line's references to Sage ids in this order: product or service, ledger
        /// account, tax rate. It then computes a missing tax amount and checks the EU
        /// goods/services type. Each failed lookup logs against the parent record and returns
        /// false, so the remaining steps for that line are skipped.
        /// </summary>
        private bool ProcessItem(T record, InvoiceLine item)
        {
            #region Match Product or Service

            // The service branch is an else-if, so it is only reached when this condition is
            // false, that is, when the line already has a product id or has no product object. A
            // product object with no item code leaves the line unchanged.
            if (string.IsNullOrEmpty(item.product_id) && item.product != null)
            {
                if (!string.IsNullOrEmpty(item.product.item_code))
                {
                    var productFromItemCode = _productLookup.GetByItemCode(item.product.item_code);
                    if (productFromItemCode != null)
                    {
                        item.product_id = productFromItemCode.id;
                        // Once the id is known the product object is cleared, leaving only
                        // product_id on the line; the product's description fills the line
                        // description only when that is empty.
                        item.product = null;

                        if (string.IsNullOrEmpty(item.description))
                        {
                            item.description = productFromItemCode.description;
                        }
                    }
                    else
                    {
                        LogError(record, $"No matching product was found in Sage Business Cloud Accounting with item code '{item.product.item_code}'.");

                        return false;
                    }
                }
            }
            else if (string.IsNullOrEmpty(item.service_id) && item.service != null)
            {
                if (!string.IsNullOrEmpty(item.service.item_code))
                {
                    var serviceFromItemCode = _serviceLookup.GetByItemCode(item.service.item_code);
                    if (serviceFromItemCode != null)
                    {
                        item.service_id = serviceFromItemCode.id;
                        // The service object is cleared in the same way, and its description fills
                        // an empty line description.
                        item.service = null;

                        if (string.IsNullOrEmpty(item.description))
                        {
                            item.description = serviceFromItemCode.description;
                        }
                    }
                    else
                    {
                        LogError(record, $"No matching service was found in Sage Business Cloud Accounting with item code '{item.service.item_code}'.");

                        return false;
                    }
                }
            }

            #endregion

            #region Match Ledger Account

            if (string.IsNullOrEmpty(item.ledger_account_id) && item.ledger_account != null)
            {
                // The lookup searches within the area from GetLedgerAccountAreaEnum. The error
                // reports the nominal code and the name, and it uses display_name when name is
                // empty.
                item.ledger_account_id = _ledgerAccountLookup.GetLedgerAccountId(item.ledger_account);
                if (string.IsNullOrEmpty(item.ledger_account_id))
                {
                    LogError(record, $"No matching ledger account was found in the {_ledgerAccountLookup.LedgerAccountArea} category in Sage Business Cloud Accounting with nominal code {item.ledger_account.nominal_code} or name '{(string.IsNullOrEmpty(item.ledger_account.name) ? item.ledger_account.display_name : item.ledger_account.name)}'.");

                    return false;
                }
            }

            #endregion

            #region Match Tax Rate

            if (string.IsNullOrEmpty(item.tax_rate_id) && item.tax_rate != null)
            {
                // The tax rate object is looked up only when no tax_rate_id was given.
                item.tax_rate_id = _taxRateLookup.GetTaxRateId(item.tax_rate);
                if (string.IsNullOrEmpty(item.tax_rate_id))
                {
                    LogError(record, $"No matching tax rate was found in Sage Business Cloud Accounting with name '{item.tax_rate.name}'.");

                    return false;
                }
            }

            #endregion

            #region Calculate Tax Amount

            // The tax amount is only computed when none was given and a tax rate id, a unit price
            // and a quantity are all present; an explicit tax_amount is never overwritten.
            if ((item.tax_amount == null) && !string.IsNullOrEmpty(item.tax_rate_id) && item.unit_price != null && item.quantity != null)
            {
                var taxPercentage = _taxRateLookup.GetTaxRatePercentage(item.tax_rate_id);
                // If the lookup has no percentage for the id, tax_amount stays null.
                if (taxPercentage != null)
                {
                    // Tax is charged on the unit price less the per-unit discount, times the
                    // quantity, times the rate as a fraction. For example, unit price 10, discount
                    // 2, quantity 3 and rate 20 give (10 - 2) * 3 * (20 / 100) = 4.8. A missing
                    // discount counts as 0.
                    item.tax_amount = ((item.unit_price - (item.discount_amount ?? 0)) * item.quantity) * (taxPercentage / 100);
                }
            }

            #endregion

            #region Check that the value for EU Goods Services Type is valid

            if (string.IsNullOrEmpty(item.eu_goods_services_type_id) && item.eu_goods_services_type != null)
            {
                // The nested type object's id is used only when no id was given.
                item.eu_goods_services_type_id = item.eu_goods_services_type.id;
            }

            // Verify that the EU Goods Services Type is valid.
            if (!string.IsNullOrEmpty(item.eu_goods_services_type_id) && item.eu_goods_services_type_id != "GOODS" && item.eu_goods_services_type_id != "SERVICES")
            {
                // Only the exact upper-case ids GOODS and SERVICES pass; an empty id skips this
                // check entirely.
                LogError(record, $"The EU goods/services type '{item.eu_goods_services_type_id}' is invalid. Must be either \"GOODS\" or \"SERVICES\".");

                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// Finds the Sage record created from this record by listing the resource filtered by
        /// contact id, by the record's date as both the from date and the to date, and by its
        /// reference when it has one. It then picks the newest result by created_at. Returns false,
        /// with createdRecord null, when nothing matches.
        /// </summary>
        protected override bool VerifyRecordWasCreated(T record, out T createdRecord)
        {
            var allRecords = new List<T>();

            createdRecord = null;

            // Pages start at 0 and are post-incremented into each Get call.
            var page = 0;
            var totalRecords = 0;

            // Build the query parameters to find the created record.
            NameValueCollection parameters = new NameValueCollection {
                {"attributes", "all"},
                {"contact_id", record.contact_id},
                {"from_date", record.date.Value.Date.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture)},
                {"to_date", record.date.Value.Date.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture)}
            };

            // Without a reference, only contact and date filter the query, so any record for that
            // contact on that day can be picked.
            if (!string.IsNullOrEmpty(record.reference))
            {
                parameters.Add("search", record.reference);
            }

            // Keep looping through as far as we need to.
            do
            {
                // Query this page of records.
                var pagedRecords = Client.Get<ListResponse<T>>(GetResource(), parameters, page++);

                // The loop continues while the items collected are fewer than the total Sage
                // reports: with a total of 45 and 20 items per page, pages 0, 1 and 2 are fetched.
                allRecords.AddRange(pagedRecords.items);

                totalRecords = pagedRecords.total.Value;
            }
            while (allRecords.Count < totalRecords);

            if (allRecords.Count > 0)
            {
                // Sorting by created_at in descending order picks the newest of the matching
                // records.
                createdRecord = allRecords
                    .OrderByDescending(r => r.created_at)
                    .FirstOrDefault();
            }

            return createdRecord != null;
        }

        protected override string GetFriendlyRecordIdentifier(T record)
        {
            // A record with a reference is identified by the type's friendly name plus that
            // reference; the others fall back to the base identifier.
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"{typeof(T).GetFriendlyName()} with reference '{record.reference}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }

        #endregion
    }
}
