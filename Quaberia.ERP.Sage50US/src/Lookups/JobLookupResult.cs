/*
 * Lets job lookup results load through the job factory, and reports a job's ID field as its string
 * identifier.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class JobLookupResult : LookupResult<Sage.Peachtree.API.Job>
    {
        internal override string GetId(Job record)
        {
            return record.ID;
        }

        internal override EntityFactoryBase<Job> Factory
        {
            get { return this.Company.Factories.JobFactory; }
        }
    }
}
