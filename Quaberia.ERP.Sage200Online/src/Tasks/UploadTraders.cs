/*
 * Shared import logic for traders such as suppliers: subclasses supply the resource names, the
 * trader type name and the trader lookup helper. PreValidateRecord checks names and, in the
 * Standard edition, limits each trader to one contact with one value of each kind. ProcessRecord
 * then generates a missing account reference and resolves ids through lookup helpers. It also
 * matches the first new contact and its values to the existing default ones, and either updates an
 * existing trader with PUT or creates one with POST. Initialise must run first, as it builds the
 * helpers and validates the reference settings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    /// <summary>
    /// The constraints tie the trader, contact and contact value types together, so one generic
    /// body can read contacts, emails, telephones, mobiles, faxes and websites; each type must also
    /// have a parameterless constructor.
    /// </summary>
    public abstract class UploadTraders<
        TTrader,
        TContact,
        TAddress,
        TEmail,
        TTelephone,
        TMobile,
        TFax,
        TWebsite> : BaseUploadTask<TTrader>
        where TTrader : BaseTrader<
            TContact,
            TAddress,
            TEmail,
            TTelephone,
            TMobile,
            TFax,
            TWebsite>, new()
        where TContact : BaseContact<
            TEmail,
            TTelephone,
            TMobile,
            TFax,
            TWebsite>, new()
        where TAddress : BaseAddress
        where TEmail : BaseTraderContactValue, ITraderEmail, new()
        where TTelephone : BaseTraderContactValue, ITraderContactNumber, new()
        where TMobile : BaseTraderContactValue, ITraderContactNumber, new()
        where TFax : BaseTraderContactValue, ITraderContactNumber, new()
        where TWebsite : BaseTraderContactValue, ITraderWebsite, new()
    {
        private CountryCodeLookupHelper _countryCodeHelper;
        private CurrencyLookupHelper _currencyHelper;
        private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;
        private TraderLookupHelper<
            TTrader,
            TContact,
            TAddress,
            TEmail,
            TTelephone,
            TMobile,
            TFax,
            TWebsite> _traderHelper;
        private SalutationLookupHelper _salutationHelper;
        private TaxCodeLookupHelper _taxCodeHelper;

        /// <summary>
        /// Subclass hooks: the trader and contacts resource names, and the trader type used in
        /// messages, OData filters and value resource names.
        /// </summary>
        protected abstract string GetApiResourceName();
        protected abstract string GetContactsResourceName();
        protected abstract string GetTraderTypeName();
        protected abstract TraderLookupHelper<
            TTrader,
            TContact,
            TAddress,
            TEmail,
            TTelephone,
            TMobile,
            TFax,
            TWebsite> InstantiateTraderLookupHelper(Sage200OnlineApiClient client);

        /// <summary>
        /// Controls how a reference is generated when a record has neither an id nor a reference;
        /// the settings are validated in Initialise.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Generate References")]
        [Description("Settings for auto generating account references")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ReferenceGenerationSettings AutoGenerateAccountReferences { get; set; }

        public UploadTraders(string dataType)
            : base(dataType)
        {
            // The default regular expression is \s*, which matches any run of whitespace,
            // including none.
            this.AutoGenerateAccountReferences = new ReferenceGenerationSettings
            {
                RegularExpression = @"\s*"
            };
        }

        protected override void Initialise()
        {
            _countryCodeHelper = new CountryCodeLookupHelper(Client);
            _currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(Client);
            _currencyHelper = new CurrencyLookupHelper(Client, _currencyIsoCodeHelper);
            // The currency helper needs the ISO code helper, and the trader helper comes from the
            // subclass hook.
            _traderHelper = this.InstantiateTraderLookupHelper(Client);
            _salutationHelper = new SalutationLookupHelper(Client);
            _taxCodeHelper = new TaxCodeLookupHelper(Client);

            // Invalid reference settings throw an exception that carries the validation message.
            string error;
            if (!this.AutoGenerateAccountReferences.Validate(out error))
                throw new Exception(error);
        }

        protected override void Deinitialise()
        {
            _countryCodeHelper = null;
            _currencyHelper = null;
            _currencyIsoCodeHelper = null;
            _traderHelper = null;
            _salutationHelper = null;
            _taxCodeHelper = null;
        }

        /// <summary>
        /// Marks every supplied contact as the default one. In the Standard edition, more than one
        /// contact, or more than one value of any kind on a contact, is an error.
        /// </summary>
        protected override bool PreValidateRecord(TTrader record)
        {
            var valid = true;

            if (string.IsNullOrEmpty(record.name))
            {
                this.LogError(record, string.Format("A name must be provided for the {0}.", this.GetTraderTypeName()));
                valid = false;
            }

            if (record.contacts != null)
            {
                // In the Standard edition, two or more contacts fail the record and skip the
                // per-contact loop, so no contact is marked default and no values are checked;
                // otherwise every contact is marked default.
                if (record.contacts.Count > 1 && this.Edition == EditionEnum.Standard)
                {
                    this.LogError(record, "Only the primary contact can be provided.");
                    valid = false;
                }
                else
                {
                    foreach (var contact in record.contacts)
                    {
                        contact.is_default = true;

                        // Each collection is checked even after another fails, so all errors are
                        // logged; outside the Standard edition these checks always pass.
                        if (!this.PreValidateContactValueCollection(contact.emails, "email", record))
                            valid = false;
                        if (!this.PreValidateContactValueCollection(contact.telephones, "telephone", record))
                            valid = false;
                        if (!this.PreValidateContactValueCollection(contact.mobiles, "mobile", record))
                            valid = false;
                        if (!this.PreValidateContactValueCollection(contact.faxes, "fax", record))
                            valid = false;
                        if (!this.PreValidateContactValueCollection(contact.websites, "website", record))
                            valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Only applies in the Standard edition. There, a list with more than one value is an error and a
        /// single value is marked as default. Null or empty lists pass.
        /// </summary>
        private bool PreValidateContactValueCollection<T>(List<T> contactValues, string contactValueType, TTrader record) where T : BaseTraderContactValue
        {
            var valid = true;

            // Example in the Standard edition: two telephones log "Only the primary telephone..."
            // and fail; a single telephone is marked default; an empty list passes unchanged.
            if (contactValues != null && this.Edition == EditionEnum.Standard)
            {
                if (contactValues.Count > 1)
                {
                    this.LogError(record, string.Format("Only the primary {0} can be provided for the contact.", contactValueType));
                    valid = false;
                }
                else if (contactValues.Count == 1)
                {
                    contactValues[0].is_default = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns false only when no reference can be generated; otherwise the record is sent and
        /// replaced by the API's response.
        /// </summary>
        protected override bool ProcessRecord(ref TTrader record)
        {
            bool result = false;

            // Generation uses the trader helper, the parent's id and the settings; an empty result
            // stops the record with an error before any lookup or request.
            if (!record.id.HasValue && string.IsNullOrEmpty(record.reference))
            {
                record.reference = AccountReferenceHelper.GetAccountReference(_traderHelper, Parent.Id, record, this.AutoGenerateAccountReferences);
                if (string.IsNullOrEmpty(record.reference))
                {
                    this.LogError(record, string.Format("No id or reference was provided for the {0} and a reference couldn't be auto generated. Please provide an id or reference, or amend the auto generation settings on the task.", this.GetTraderTypeName()));
                    return false;
                }
            }

            // Runs after any reference is generated, so it sees the final record; a found id makes
            // the record an update below.
            if (!record.id.HasValue)
                record.id = _traderHelper.GetId(record, false);

            if (!record.country_code_id.HasValue)
                record.country_code_id = _countryCodeHelper.GetId(record.country_code);

            if (!record.currency_id.HasValue)
                record.currency_id = _currencyHelper.GetId(record.currency);

            if (!record.default_tax_code_id.HasValue)
                record.default_tax_code_id = _taxCodeHelper.GetId(record.default_tax_code, true);

            // The address country is resolved only when a main address is present.
            if (record.main_address != null)
            {
                if (!record.main_address.address_country_code_id.HasValue)
                    record.main_address.address_country_code_id = _countryCodeHelper.GetId(record.main_address.address_country_code);
            }

            var traderType = this.GetTraderTypeName();

            if (record.contacts != null)
            {
                var defaultContactMatched = false;
                foreach (var contact in record.contacts)
                {
                    if (!contact.id.HasValue)
                    {
                        // The first contact without an id is matched to the default contact of an existing
                        // trader, along with each of its default values. This way they are updated
                        // instead of added again.
                        if (record.id.HasValue && !defaultContactMatched)
                        {
                            // Example: trader type supplier and id 42 give the filter supplier_id
                            // eq 42, and the first returned contact with is_default true is taken.
                            // If none is default, nothing is matched and a later id-less contact
                            // tries the query again.
                            var oDataParameters = new ODataParameters
                            {
                                Filter = string.Format("{0}_id eq {1}", traderType, record.id.Value)
                            };

                            var existingContact = Client.Get<TContact>(GetContactsResourceName(), oDataParameters).FirstOrDefault(c => c.is_default != null && c.is_default == true);
                            if (existingContact != null)
                            {
                                contact.id = existingContact.id;
                                defaultContactMatched = true;
                                // The contact id must be set before these calls, because the value
                                // lookup filters on it.
                                this.SetDefaultContactValueId(contact, contact.emails, traderType + "_emails");
                                this.SetDefaultContactValueId(contact, contact.telephones, traderType + "_telephones");
                                this.SetDefaultContactValueId(contact, contact.mobiles, traderType + "_mobiles");
                                this.SetDefaultContactValueId(contact, contact.faxes, traderType + "_faxes");
                                this.SetDefaultContactValueId(contact, contact.websites, traderType + "_websites");
                            }
                        }
                    }

                    // Salutations are looked up for every contact with autoCreate true, so an
                    // unknown salutation may be created.
                    if (!contact.salutation_id.HasValue)
                    {
                        contact.salutation_id = _salutationHelper.GetId(contact.salutation, autoCreate: true);
                    }
                }
            }

            TTrader trader;
            // An id, whether given or found, means update: the reference is set to null in the
            // body sent with PUT to resource/id, e.g. suppliers/42.
            if (record.id.HasValue)
            {
                record.reference = null;
                trader = Client.Put<TTrader>(string.Format("{0}/{1}", this.GetApiResourceName(), record.id), record);
                result = true;
            }
            else
            {
                // After a POST, the created trader is stored in the helper's cache under the
                // submitted record's lookup value, so later records in the same run can find it.
                trader = Client.Post<TTrader>(this.GetApiResourceName(), record);
                _traderHelper.UpdateCache(_traderHelper.GetLookupValue(record), trader);
                result = true;
            }

            // The ref parameter hands the API's version of the trader back to the caller.
            record = trader;

            return result;
        }

        /// <summary>
        /// Gives every value without an id the id of the contact's existing default value of that
        /// kind, so two new emails would both receive the same id. A null list, values that all
        /// have ids, or no default found leave everything unchanged.
        /// </summary>
        private void SetDefaultContactValueId<T>(TContact contact, List<T> contactValues, string resource) where T : BaseTraderContactValue, new()
        {
            if (contactValues != null)
            {
                var missingValues = contactValues.Where(cv => !cv.id.HasValue);
                if (missingValues.Count() > 0)
                {
                    var existingValue = this.GetDefaultContactValue<T>(contact, resource);
                    if (existingValue != null)
                    {
                        if (existingValue.id != null)
                        {
                            foreach (var value in missingValues)
                                value.id = existingValue.id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires contact.id to be set. Example: supplier and contact 7 give the filter
        /// supplier_contact_id eq 7 on the given resource; returns the first default value, or
        /// null.
        /// </summary>
        private T GetDefaultContactValue<T>(TContact contact, string resource) where T : BaseTraderContactValue, new()
        {
            var traderType = this.GetTraderTypeName();
            var oDataParameters = new ODataParameters
            {
                Filter = string.Format("{0}_contact_id eq {1}", traderType, contact.id.Value)
            };

            return Client.Get<T>(resource, oDataParameters).FirstOrDefault(c => c.is_default != null && c.is_default == true);
        }

        /// <summary>
        /// Prefers reference, then name, then the base identifier, with the trader type in the
        /// text, e.g. supplier with reference 'ABC'.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(TTrader record)
        {
            if (!string.IsNullOrEmpty(record.reference))
                return string.Format("{0} with reference '{1}'", this.GetTraderTypeName(), record.reference);

            if (!string.IsNullOrEmpty(record.name))
                return string.Format("{0} with name '{1}'", this.GetTraderTypeName(), record.name);

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
