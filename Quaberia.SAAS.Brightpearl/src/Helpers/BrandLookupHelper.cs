/*
 * Finds brand ids in the product service by searching the brand resource on brand name and reading
 * ids from the brandId field of the results.
 */
namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    public class BrandLookupHelper : BaseSearchLookupHelper<Brand>
    {
        public BrandLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResource()
        {
            return "brand";
        }

        protected override string GetIdField()
        {
            return "brandId";
        }

        protected override List<SearchParameter> GetSearchParameters(Brand record)
        {
            var parameters = new List<SearchParameter>();

            // A brand without a name yields no parameters, so the base class gets null criteria
            // and does not search.
            if (record.name != null)
            {
                parameters.Add(new SearchParameter("brandName", record.name));
            }

            return parameters;
        }
    }
}
