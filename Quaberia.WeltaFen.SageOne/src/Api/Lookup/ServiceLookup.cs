/*
 * Service lookup by item code or description, using the shared goods search against the services
 * resource.
 */
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ServiceLookup : GoodsLookup<Service>
    {
        public ServiceLookup(SageOneApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "services";
        }
    }
}
