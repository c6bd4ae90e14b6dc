/*
 * Gives customer lookup results the customer factory for loading, and reports a customer's ID
 * field as its string identifier instead of the key Guid.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class CustomerLookupResult : LookupResult<Customer>
    {
        internal override string GetId(Customer record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<Customer> Factory
        {
            get { return this.Company.Factories.CustomerFactory; }
        }
    }
}
