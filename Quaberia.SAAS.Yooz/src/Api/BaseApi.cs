/*
 * Base for API groups, holding the shared client that all their requests go through.
 */
namespace Quaberia.SAAS.Yooz.Api
{
    internal abstract class BaseApi
    {
        protected YoozApiClient ApiClient { get; private set; }

        internal BaseApi(YoozApiClient apiClient)
        {
            ApiClient = apiClient;
        }
    }
}
