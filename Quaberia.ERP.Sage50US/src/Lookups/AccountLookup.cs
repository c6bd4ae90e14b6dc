/*
 * Adapts the generic entity lookup to accounts: the Factory and List overrides both reach the
 * company's account factory through the Company that the constructor passes to the base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class AccountLookup : EntityLookup<Account, AccountLookupResult, Account>
    {
        internal override EntityFactoryBase<Account> Factory
        {
            get
            {
                return (EntityFactoryBase<Account>)Company.Factories.AccountFactory;
            }
        }
        internal override EntityList<Account> List
        {
            get
            {
                // List() needs the concrete AccountFactory type, hence the cast, and it is called
                // again on every read of this property.
                return (EntityList<Account>)((AccountFactory)Company.Factories.AccountFactory).List();
            }
        }

        public AccountLookup(Company company)
            : base(company)
        { }
    }
}
