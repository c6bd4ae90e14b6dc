/*
 * Base for the endpoint classes, holding the shared client through which each derived class sends
 * its requests.
 */
using Quaberia.SAAS.Quikflw.Client;

namespace Quaberia.SAAS.Quikflw.Api
{
    public abstract class QuikflwApi
    {
        internal QuikflwApiClient ApiClient { get; set; }

        public QuikflwApi(QuikflwApiClient apiClient)
        {
            this.ApiClient = apiClient;
        }
    }
}
