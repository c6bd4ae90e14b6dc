/*
 * Provides a shared export for trader records such as customers and suppliers, parameterised over
 * the trader type and its contact, address and contact-value types. The generic constraints tie
 * these types together so that every trader exposes currency, main_address and contacts. Each
 * request asks the API to expand those objects, and ProcessRecord then fills in the lookup values
 * they reference by id. The lookup helpers are created in Initialise and released in Deinitialise,
 * so they are only usable between those two calls.
 */
using System.Collections.Generic;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    public abstract class DownloadTraders<TTrader, TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite> : BaseDateFilterableDownloadTask<TTrader>
        where TTrader : BaseTrader<TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite>, IHasDateTimeUpdated, new()
            where TContact : BaseContact<TEmail, TTelephone, TMobile, TFax, TWebsite>
            where TAddress : BaseAddress
            where TEmail : BaseTraderContactValue, ITraderEmail
            where TTelephone : BaseTraderContactValue, ITraderContactNumber
            where TMobile : BaseTraderContactValue, ITraderContactNumber
            where TFax : BaseTraderContactValue, ITraderContactNumber
            where TWebsite : BaseTraderContactValue, ITraderWebsite
    {
        /// <summary>
        /// Derived tasks name the API resource here; GetRecords passes it to Client.Get.
        /// </summary>
        protected abstract string GetApiResourceName();

        private CountryCodeLookupHelper _countryCodeHelper;
        private CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;
        private SalutationLookupHelper _salutationHelper;

        public DownloadTraders(string dataType)
            : base(dataType)
        {
        }

        /// <summary>
        /// Each helper is built on the task's Client, so Client must be set before this runs.
        /// ProcessRecord depends on these fields being non-null.
        /// </summary>
        protected override void Initialise()
        {
            _countryCodeHelper = new CountryCodeLookupHelper(Client);
            _currencyIsoCodeHelper = new CurrencyIsoCodeLookupHelper(Client);
            _salutationHelper = new SalutationLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _countryCodeHelper = null;
            _currencyIsoCodeHelper = null;
            _salutationHelper = null;
        }

        /// <summary>
        /// The expanded currency, main_address and contacts are the objects that ProcessRecord
        /// enriches. Derived tasks can append to this list, as DownloadSuppliers does with "bank".
        /// </summary>
        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();

            parameters.Expand = new List<string>()
            {
                "currency",
                "country_code",
                "default_tax_code",
                "main_address",
                "contacts",
            };

            return parameters;
        }

        protected override IEnumerable<TTrader> GetRecords(ODataParameters parameters)
        {
            return Client.Get<TTrader>(GetApiResourceName(), parameters);
        }

        /// <summary>
        /// The base processing runs before the lookups. Each lookup resolves an id held on an
        /// expanded object into the object it refers to, and is skipped when that expanded object
        /// is null.
        /// </summary>
        protected override void ProcessRecord(TTrader record)
        {
            base.ProcessRecord(record);

            if (record.currency != null)
            {
                record.currency.currency_iso_code = _currencyIsoCodeHelper.GetRecord(record.currency.currency_iso_code_id);
            }

            if (record.main_address != null)
            {
                record.main_address.address_country_code = _countryCodeHelper.GetRecord(record.main_address.address_country_code_id);
            }

            if (record.contacts != null)
            {
                // Every contact gets its salutation replaced by the lookup on its salutation_id.
                foreach (var contact in record.contacts)
                {
                    contact.salutation = _salutationHelper.GetRecord(contact.salutation_id);
                }
            }
        }
    }
}
