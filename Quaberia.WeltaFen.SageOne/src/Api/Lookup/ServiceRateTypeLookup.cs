/*
 * Resolves a service rate type id by exact name among all rate types, which are fetched once with
 * id and name and held for the instance. Any id already on the input is ignored. An empty string
 * comes back when the name is empty or unmatched.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class ServiceRateTypeLookup : BaseLookup<ServiceRateType>
    {
        private List<ServiceRateType> _cache;

        public ServiceRateTypeLookup(SageOneApiClient client) : base(client)
        {
            _cache = new List<ServiceRateType>();
        }

        protected override string GetResource()
        {
            return "service_rate_types";
        }

        public string GetServiceRateTypeId(ServiceRateType serviceRateType)
        {
            ServiceRateType existing = null;
            if (!string.IsNullOrEmpty(serviceRateType.name))
            {
                existing = GetServiceRateTypeByName(serviceRateType.name);
            }

            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public ServiceRateType GetServiceRateTypeByName(string name)
        {
            BuildCache();

            // When two rate types share a name, the first one in the fetched list wins.
            return _cache.FirstOrDefault(t => t.name == name);
        }

        private void BuildCache()
        {
            // An empty result keeps the count at zero, so the next lookup fetches again.
            if (_cache.Count == 0)
            {
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("attributes", "id,name");
                _cache = GetRecords(parameters);
            }
        }
    }
}
