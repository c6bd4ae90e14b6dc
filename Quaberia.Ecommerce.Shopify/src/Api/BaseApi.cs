/*
 * Shared base that stores the ShopifyRestApiClient through which derived API classes send their
 * requests; it is set once in the constructor.
 */
namespace Quaberia.Ecommerce.Shopify.Api
{
    public abstract class BaseApi
    {
        protected ShopifyRestApiClient ApiClient { get; private set; }
        
        public BaseApi(ShopifyRestApiClient apiClient)
        {
            ApiClient = apiClient;
        }

 
    }
}
