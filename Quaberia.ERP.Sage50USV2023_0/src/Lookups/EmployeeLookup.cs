/*
 * Binds the generic entity lookup to Sage employees, supplying the employee factory for loads by
 * key and that factory's list for field-filtered searches.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class EmployeeLookup : EntityLookup<Employee, EmployeeLookupResult, Employee>
    {
        public EmployeeLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<Employee> Factory
        {
            get { return Company.Factories.EmployeeFactory; }
        }

        internal override EntityList<Employee> List
        {
            get { return Company.Factories.EmployeeFactory.List(); }
        }
    }
}
