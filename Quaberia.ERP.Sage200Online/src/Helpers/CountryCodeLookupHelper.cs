using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to country code records in Sage 200, using the <b>code</b> field as the lookup value.
    /// </summary>
    public class CountryCodeLookupHelper : BaseStringLookupHelper<CountryCode>
    {
        public CountryCodeLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "country_codes";
        }

        public override string GetLookupValue(CountryCode record)
        {
            return record.code;
        }

        protected override void SetLookupValue(CountryCode record, string lookupValue)
        {
            record.code = lookupValue;
        }

        protected override ODataParameters GetParameters(string lookupValue)
        {
            return new ODataParameters()
            {
                Filter = string.Format("code eq '{0}'", (lookupValue ?? string.Empty).Replace("'", "''"))
            };
        }
    }
}
