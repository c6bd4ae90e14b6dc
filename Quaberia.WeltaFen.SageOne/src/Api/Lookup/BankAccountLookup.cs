/*
 * Resolves a bank account id. A supplied id is returned as is. Otherwise the nominal code is tried
 * first, then the displayed name, against one list of bank accounts that is fetched once and held
 * for the life of the instance. An empty string comes back when neither match succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.BankAccount;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class BankAccountLookup : BaseLookup<BankAccount>
    {
        private List<BankAccount> _cache;

        public BankAccountLookup(SageOneApiClient client) : base(client)
        {
            _cache = new List<BankAccount>();
        }

        protected override string GetResource()
        {
            return "bank_accounts";
        }

        public string GetBankAccountId(BankAccount account)
        {
            if (!string.IsNullOrEmpty(account.id))
            {
                return account.id;
            }

            BankAccount existing = null;
            if (account.nominal_code.HasValue)
            {
                existing = GetBankAccountByNominalCode(account.nominal_code.Value);
            }
            if (existing == null && !string.IsNullOrEmpty(account.displayed_as))
            {
                existing = GetBankAccountByDisplayName(account.displayed_as);
            }

            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public BankAccount GetBankAccountByNominalCode(int nominal)
        {
            BuildCache();

            // Accounts without a nominal code are skipped, and the first account with an equal
            // code wins.
            return _cache.FirstOrDefault(b => b.nominal_code != null && b.nominal_code == nominal);
        }

        public BankAccount GetBankAccountByDisplayName(string name)
        {
            BuildCache();

            return _cache.FirstOrDefault(b => b.displayed_as == name);
        }

        private void BuildCache()
        {
            // The fetch runs only while the list is empty, so a fetch that returns no accounts
            // leaves it empty and the next lookup fetches again.
            if (_cache.Count == 0)
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,nominal_code");
                _cache = GetRecords(parameters);
            }
        }
    }
}
