/*
 * Binds the generic entity lookup to Sage jobs, with the job factory for loads by key and its list
 * for field-filtered searches.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class JobLookup : EntityLookup<Job, JobLookupResult, Job>
    {
        public JobLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<Job> Factory
        {
            get { return Company.Factories.JobFactory; }
        }

        internal override EntityList<Job> List
        {
            get { return Company.Factories.JobFactory.List(); }
        }
    }
}
