/*
 * Supplies BaseLookupHelper with account codes: the full list is fetched through the client's
 * AccountCodes API, and each record is matched by its Name.
 */
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Helpers
{
    public class AccountCodeLookupHelper : BaseLookupHelper<AccountCode, string>
    {
        public AccountCodeLookupHelper(QuikflwApiClient apiClient)
            : base(apiClient)
        {
        }

        public override string GetLookupValue(AccountCode record)
        {
            return record.Name;
        }

        protected override List<AccountCode> GetCachedRecords()
        {
            // Passes null as the only argument and returns just the Data list of the response.
            return _apiClient.AccountCodes.GetListOfAccountCodes(null).Data;
        }
    }
}
