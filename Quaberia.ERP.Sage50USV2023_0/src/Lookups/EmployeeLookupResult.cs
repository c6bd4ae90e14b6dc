/*
 * Employee lookup results report the Sage employee ID as their Id and load the employee through
 * the employee factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class EmployeeLookupResult : LookupResult<Sage.Peachtree.API.Employee>
    {
        internal override string GetId(Sage.Peachtree.API.Employee record)
        {
            return record.ID;
        }


        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Employee> Factory
        {
            get { return Company.Factories.EmployeeFactory; }
        }
    }
}
