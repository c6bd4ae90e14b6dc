/*
 * Job lookup results report the Sage job ID as their Id and load jobs through the job factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class JobLookupResult : LookupResult<Sage.Peachtree.API.Job>
    {
        internal override string GetId(Sage.Peachtree.API.Job record)
        {
            return record.ID;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Job> Factory
        {
            get { return Company.Factories.JobFactory; }
        }
	
		
	}
}
