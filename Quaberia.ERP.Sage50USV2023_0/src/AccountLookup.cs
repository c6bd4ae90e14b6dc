using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using Quaberia.ERP.Sage50USV2023_0;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0 .Lookups
{
    /// <summary>
    /// Provides a method of looking up records to return their IDs.
    /// Does not require a list of IDs, as it takes them direct from the list provided by the Peachtree API.
    /// </summary>
    class AccountLookup : EntityLookup<Account, AccountLookupResult, Account>
    {
        /// <summary>
        /// Looks up accounts by ID, reading records from the account factory of the given company.
        /// </summary>
        public AccountLookup(Company company)
            : base(company)
        {
        }

        /// <summary>
        /// Static, but needs to be retrieved from the Company object
        /// </summary>
        internal override EntityFactoryBase<Account> Factory
        {
            get { return Company.Factories.AccountFactory; }
        }

        internal override EntityList<Account> List
        {
            // A new list is taken from the factory each time this property is read.
            get { return Company.Factories.AccountFactory.List(); }
        }
    }

    class AccountLookupResult : LookupResult<Account>
    {

        /// <summary>
        /// Accounts are keyed by their ID property.
        /// </summary>
        internal override string GetId(Account record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<Account> Factory
        {
            get { return Company.Factories.AccountFactory; }
        }

    }
}
