/*
 * Resolves a ledger account id. A supplied id is returned as is; otherwise nominal code, then
 * name, then display name are tried against one list of accounts fetched once per instance. The
 * area given at construction limits that fetch, unless it is the enum's default value, in which
 * case no visibility filter is sent. An empty string means nothing matched.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class LedgerAccountLookup : BaseLookup<LedgerAccount>
    {
        /// <summary>
        /// Fixed for the instance, so looking up accounts in another area needs a separate instance
        /// with its own cache.
        /// </summary>
        private LedgerAccountAreaEnum _ledgerAccountArea;
        public LedgerAccountAreaEnum LedgerAccountArea => _ledgerAccountArea;

        private List<LedgerAccount> _cache;

        public LedgerAccountLookup(SageOneApiClient client, LedgerAccountAreaEnum ledgerAccountArea) : base(client)
        {
            _ledgerAccountArea = ledgerAccountArea;
            _cache = new List<LedgerAccount>();
        }

        protected override string GetResource()
        {
            return "ledger_accounts";
        }

        public string GetLedgerAccountId(LedgerAccount account)
        {
            if (!string.IsNullOrEmpty(account.id))
            {
                return account.id;
            }

            LedgerAccount existing = null;
            // Order matters here: a nominal code match wins even when the name or display name
            // would point at a different account.
            if (account.nominal_code.HasValue)
            {
                existing = GetLedgerAccountByNominalCode(account.nominal_code.Value);
            }
            if (existing == null && !string.IsNullOrEmpty(account.name))
            {
                existing = GetLedgerAccountByName(account.name);
            }
            if (existing == null && !string.IsNullOrEmpty(account.display_name))
            {
                existing = GetLedgerAccountByDisplayName(account.display_name);
            }

            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public LedgerAccount GetLedgerAccountByNominalCode(int nominal)
        {
            BuildCache();

            return _cache.FirstOrDefault(l => l.nominal_code != null && l.nominal_code == nominal);
        }

        public LedgerAccount GetLedgerAccountByDisplayName(string displayName)
        {
            BuildCache();

            return _cache.FirstOrDefault(l => l.display_name == displayName);
        }

        public LedgerAccount GetLedgerAccountByName(string name)
        {
            BuildCache();

            return _cache.FirstOrDefault(l => l.name == name);
        }

        private void BuildCache()
        {
            // An empty result keeps the count at zero, so the next lookup fetches again instead of
            // reusing an empty cache.
            if (_cache.Count == 0)
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,nominal_code,name,display_name");
                if (_ledgerAccountArea != default(LedgerAccountAreaEnum))
                {
                    // The area is sent by its enum member name.
                    parameters.Add("visible_in", _ledgerAccountArea.ToString());
                }
                _cache = GetRecords(parameters);
            }
        }
    }
}
