/*
 * Reads the shop record over REST, optionally limiting which fields the response includes.
 */
using RestSharp;
using Quaberia.Ecommerce.Shopify.Model;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.Shopify.Api
{
    public class StorePropertiesApi : BaseApi
    {
        #region snippet_StorePropertiesApi
        public StorePropertiesApi(ShopifyRestApiClient apiClient)
            : base(apiClient)
        {
        }

        // http://api.shopify.com/models.shop.html#models.shop-models.shop
        public ShopResponse GetShop(IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();
            // Null or empty fields send no fields parameter. Otherwise the names are comma-joined,
            // so ["name","email"] becomes fields=name,email, and the third argument asks RestSharp
            // to encode the value.
            if( fields != null && fields.Count() > 0 )
            {
                parameters.Add(new QueryParameter("fields", string.Join(",", fields), true));
            }

            return ApiClient.Get<ShopResponse>("shop.json", parameters);
        }

        #endregion
    }
}
