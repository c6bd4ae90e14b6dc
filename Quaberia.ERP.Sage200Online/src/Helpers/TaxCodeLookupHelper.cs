using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to tax code records in Sage 200, using the numeric <b>code</b> as the lookup
    /// value.
    /// </summary>
    public class TaxCodeLookupHelper : BaseLookupHelper<TaxCode, int?>
    {
        public TaxCodeLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "tax_codes";
        }

        public override int? GetLookupValue(TaxCode record)
        {
            return record.code;
        }

        protected override void SetLookupValue(TaxCode record, int? lookupValue)
        {
            record.code = lookupValue;
        }

        protected override ODataParameters GetParameters(int? lookupValue)
        {
            return new ODataParameters()
            {
                Filter = string.Format("code eq {0}", lookupValue.HasValue ? lookupValue.Value.ToString() : "null")
            };
        }

        protected override int? GetStringAsTLookupValue(string stringLookupValue)
        {
            return int.TryParse(stringLookupValue, out int code) ? code : (int?)null;
        }
    }
}
