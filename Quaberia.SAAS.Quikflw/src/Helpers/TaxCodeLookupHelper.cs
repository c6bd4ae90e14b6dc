/*
 * Supplies BaseLookupHelper with tax codes: the full list is fetched through the client's TaxCodes
 * API, and each record is matched by its Name.
 */
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Helpers
{
    public class TaxCodeLookupHelper : BaseLookupHelper<TaxCode, string>
    {
        public TaxCodeLookupHelper(QuikflwApiClient apiClient)
            : base(apiClient)
        {
        }

        public override string GetLookupValue(TaxCode record)
        {
            return record.Name;
        }

        protected override List<TaxCode> GetCachedRecords()
        {
            // Passes null as the only argument and returns just the Data list of the response.
            return _apiClient.TaxCodes.GetListOfTaxCodes(null).Data;
        }
    }
}
