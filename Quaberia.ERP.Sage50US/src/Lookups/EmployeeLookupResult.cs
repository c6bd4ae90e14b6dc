/*
 * Lets employee lookup results load through the employee factory, and reports an employee's ID
 * field as the result's string identifier.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class EmployeeLookupResult : LookupResult<Sage.Peachtree.API.Employee>
    {
        internal override string GetId(Employee record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<Employee> Factory
        {
            get { return this.Company.Factories.EmployeeFactory; }
        }
    }
}
