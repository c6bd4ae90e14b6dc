/*
 * Base for the lookups: each subclass names its API resource, and GetRecords passes that name with
 * the given query parameters to the client's GetAll and returns the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace WeltaFen.SageOne.Api.Lookup
{
    public abstract class BaseLookup<T>
    {
        protected abstract string GetResource();

        protected SageOneApiClient Client { get; private set; }

        public BaseLookup(SageOneApiClient client)
        {
            Client = client;
        }

        protected List<T> GetRecords(System.Collections.Specialized.NameValueCollection parameters)
        {
            return Client.GetAll<T>(GetResource(), parameters);
        }
    }
}
