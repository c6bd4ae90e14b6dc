/*
 * Gives a lookup result its account-specific parts: records come from the company's account
 * factory, and each account is identified by its ID string.
 */
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class AccountLookupResult : LookupResult<Account>
    {
        internal override string GetId(Account record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<Account> Factory
        {
            get
            {
                return (EntityFactoryBase<Account>)Company.Factories.AccountFactory;
            }
        }

    }
}
