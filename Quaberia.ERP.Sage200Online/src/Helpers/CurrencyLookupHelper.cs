using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to currency records in Sage 200, using the id of the currency's ISO code
    /// (found by its <b>code</b>, e.g. GBP) as the lookup value.
    /// </summary>
    public class CurrencyLookupHelper : BaseLookupHelper<Currency, int?>
    {
        private readonly CurrencyIsoCodeLookupHelper _currencyIsoCodeHelper;

        public CurrencyLookupHelper(Sage200OnlineApiClient client, CurrencyIsoCodeLookupHelper currencyIsoCodeHelper) : base(client)
        {
            _currencyIsoCodeHelper = currencyIsoCodeHelper;
        }

        protected override string GetResource()
        {
            return "currencies";
        }

        public override int? GetLookupValue(Currency record)
        {
            return record.currency_iso_code_id ?? _currencyIsoCodeHelper.GetId(record.currency_iso_code, true);
        }

        protected override void SetLookupValue(Currency record, int? lookupValue)
        {
            record.currency_iso_code_id = lookupValue;
        }

        protected override ODataParameters GetParameters(int? lookupValue)
        {
            return new ODataParameters()
            {
                Filter = string.Format("currency_iso_code_id eq {0}", lookupValue.HasValue ? lookupValue.Value.ToString() : "null")
            };
        }

        protected override int? GetStringAsTLookupValue(string stringLookupValue)
        {
            return _currencyIsoCodeHelper.GetId(stringLookupValue, true);
        }
    }
}
