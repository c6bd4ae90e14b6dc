/*
 * Abstract trading account, generic over its contact, address and five contact-value types.
 * Besides account, credit and analysis fields, it holds the linked country, currency, default tax
 * code, main address and contacts. Updates are keyed by reference instead of id. Its name helpers
 * all go through GetDefaultContact, so each returns an empty string when no contact is flagged
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseTrader<TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite> : BaseSage200Object, IHasId, IHasDateTimeUpdated
        where TContact : BaseContact<TEmail, TTelephone, TMobile, TFax, TWebsite>
        where TAddress : BaseAddress
        where TEmail : BaseTraderContactValue, ITraderEmail
        where TTelephone : BaseTraderContactValue, ITraderContactNumber
        where TMobile : BaseTraderContactValue, ITraderContactNumber
        where TFax : BaseTraderContactValue, ITraderContactNumber
        where TWebsite : BaseTraderContactValue, ITraderWebsite
    {
        public int? id { get; set; }
        public DateTime? date_time_updated { get; set; }
        public DateTime? date_time_created { get; set; }
        public string reference { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public decimal? balance { get; set; }
        public bool? on_hold { get; set; }
        public AccountStatusEnum? account_status_type { get; set; }
        public int? currency_id { get; set; }
        public ExchangeRateEnum? exchange_rate_type { get; set; }
        public string telephone_country_code { get; set; }
        public string telephone_area_code { get; set; }
        public string telephone_subscriber_number { get; set; }
        public string fax_country_code { get; set; }
        public string fax_area_code { get; set; }
        public string fax_subscriber_number { get; set; }
        public string website { get; set; }
        public decimal? credit_limit { get; set; }
        public int? country_code_id { get; set; }
        public int? default_tax_code_id { get; set; }
        public string vat_number { get; set; }
        public string account_type { get; set; }
        public decimal? early_settlement_discount_percent { get; set; }
        public int? early_settlement_discount_days { get; set; }
        public int? payment_terms_days { get; set; }
        public string payment_terms_basis { get; set; }
        public bool? terms_agreed { get; set; }
        public int? credit_bureau_id { get; set; }
        public int? credit_position_id { get; set; }
        public string trading_terms { get; set; }
        public string credit_reference { get; set; }
        public DateTime? account_opened { get; set; }
        public DateTime? last_credit_review { get; set; }
        public DateTime? next_credit_review { get; set; }
        public DateTime? application_date { get; set; }
        public DateTime? date_received { get; set; }
        public string order_priority { get; set; }
        public int? months_to_keep_transactions { get; set; }
        public string default_nominal_code_reference { get; set; }
        public string default_nominal_code_cost_centre { get; set; }
        public string default_nominal_code_department { get; set; }
        public string analysis_code_1 { get; set; }
        public string analysis_code_2 { get; set; }
        public string analysis_code_3 { get; set; }
        public string analysis_code_4 { get; set; }
        public string analysis_code_5 { get; set; }
        public string analysis_code_6 { get; set; }
        public string analysis_code_7 { get; set; }
        public string analysis_code_8 { get; set; }
        public string analysis_code_9 { get; set; }
        public string analysis_code_10 { get; set; }
        public string analysis_code_11 { get; set; }
        public string analysis_code_12 { get; set; }
        public string analysis_code_13 { get; set; }
        public string analysis_code_14 { get; set; }
        public string analysis_code_15 { get; set; }
        public string analysis_code_16 { get; set; }
        public string analysis_code_17 { get; set; }
        public string analysis_code_18 { get; set; }
        public string analysis_code_19 { get; set; }
        public string analysis_code_20 { get; set; }
        public CountryCode country_code { get; set; }
        public Currency currency { get; set; }
        public TaxCode default_tax_code { get; set; }
        public TAddress main_address { get; set; }
        /// <summary>
        /// Not initialized, so it may be null; GetDefaultContact guards against both null and an
        /// empty list.
        /// </summary>
        [XmlArrayItem("contact")]
        public List<TContact> contacts { get; set; }

        /// <summary>
        /// A trader with reference "C001" gives "C001" even if id is unset; with no reference it
        /// gives null even when id has a value, because the base id lookup is bypassed.
        /// </summary>
        public override string GetInternalId()
        {
            return reference;
        }

        /// <summary>
        /// Uses the default contact's name when non-empty, otherwise joins first, middle and last
        /// names with single spaces. string.Join treats a null part as empty but keeps its
        /// separator, so "Ann", null, "Lee" gives "Ann  Lee" with two spaces. Returns an empty
        /// string when there is no default contact.
        /// </summary>
        public string GetFullName()
        {
            var result = string.Empty;

            var defaultContact = GetDefaultContact();
            if (defaultContact != null)
                result = !string.IsNullOrEmpty(defaultContact.name) ? defaultContact.name : string.Join(" ", defaultContact.first_name, defaultContact.middle_name, defaultContact.last_name);

            return result;
        }

        /// <summary>
        /// Returns an empty string when there is no default contact, but null when that contact
        /// exists and has no first_name.
        /// </summary>
        public string GetFirstName()
        {
            var result = string.Empty;

            var defaultContact = GetDefaultContact();
            if (defaultContact != null)
                result = defaultContact.first_name;

            return result;
        }

        /// <summary>
        /// Same rules as GetFirstName, reading last_name instead.
        /// </summary>
        public string GetLastName()
        {
            var result = string.Empty;

            var defaultContact = GetDefaultContact();
            if (defaultContact != null)
                result = defaultContact.last_name;

            return result;
        }

        /// <summary>
        /// Returns the first contact in list order whose is_default is true; a null is_default
        /// counts as false. With contacts A(false), B(true), C(true) it returns B; with none
        /// flagged, or with a null or empty list, it returns null.
        /// </summary>
        public TContact GetDefaultContact()
        {
            TContact result = null;

            // This check keeps FirstOrDefault from being called on a null list, which would throw.
            if (contacts != null && contacts.Count > 0)
            {
                result = contacts.FirstOrDefault(c => c.is_default.HasValue && c.is_default.Value);
            }

            return result;
        }
    }
}
