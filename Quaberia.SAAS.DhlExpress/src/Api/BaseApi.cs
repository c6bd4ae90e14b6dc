
/*
 * Abstract base that keeps the DhlExpressApiClient passed in, for derived API classes.
 */
namespace Quaberia.SAAS.DhlExpress.Api
{
    public abstract class BaseApi
    {
        protected DhlExpressApiClient ApiClient { get; private set; }
        public BaseApi(DhlExpressApiClient apiClient)
        {
            ApiClient = apiClient;
        }
    }
}
