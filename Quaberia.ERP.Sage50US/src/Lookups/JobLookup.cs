/*
 * Binds the generic EntityLookup to Sage jobs, so key, reference and field lookups use the
 * company's job factory and job list. Results come back as JobLookupResult.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class JobLookup : EntityLookup<Sage.Peachtree.API.Job, JobLookupResult, Sage.Peachtree.API.Job>
    {
        public JobLookup(Sage.Peachtree.API.Company company):base(company)
        {
        }

        internal override EntityFactoryBase<Job> Factory
        {
            get
            {
                return this.Company.Factories.JobFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<Job> List
        {
            get { return Company.Factories.JobFactory.List(); }
        }
    }
}
