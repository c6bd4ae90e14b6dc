/*
 * Binds the generic EntityLookup to Sage employees, so key, reference and field lookups load
 * through the company's employee factory. Results come back as EmployeeLookupResult.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class EmployeeLookup : EntityLookup<Sage.Peachtree.API.Employee, EmployeeLookupResult, Sage.Peachtree.API.Employee>
    {
        public EmployeeLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Employee> Factory
        {
            get
            {
                return this.Company.Factories.EmployeeFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<Employee> List
        {
            // A new list comes from the factory on each get; field lookups clear and reload it.
            get { return Company.Factories.EmployeeFactory.List(); }
        }
    }
}
