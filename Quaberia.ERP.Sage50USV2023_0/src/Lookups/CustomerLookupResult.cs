/*
 * Customer lookup results report the Sage customer ID as their Id and load records through the
 * customer factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class CustomerLookupResult : LookupResult<Sage.Peachtree.API.Customer>
    {
        internal override string GetId(Sage.Peachtree.API.Customer record)
        {
            return record.ID;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Customer> Factory
        {
            get { return Company.Factories.CustomerFactory; }
        }
		
		
	}
}
