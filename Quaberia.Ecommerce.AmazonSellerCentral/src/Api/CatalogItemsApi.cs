using Quaberia.Ecommerce.AmazonSpApi.Api;
using System.Collections.Generic;
using System.Linq;
using RestSharp;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    public class CatalogItemsApi : BaseApi
    {
        public CatalogItemsApi(AmazonSellerCentralClient client) : base(client) { }

        /// <summary>
        /// The attribute comes before the XML doc comment, so the compiler does not attach that
        /// summary to the method.
        /// </summary>
        [RateLimit(5, 5)]
        /// <summary>
        /// Returns details for an Amazon catalog item, including its attributes, fulfillment availability, identifiers, images, product types, sales ranks, summaries, and vendor details.
        /// </summary>
        public Model.CatalogItems_2020_12_01.Item GetCatalogItem(string asin, List<string> marketplaceIds, List<string> includedData = null)
        {
            // verify the required parameter 'asin' is set
            AssertParameterProvided(asin, nameof(asin), nameof(GetCatalogItem));
            // verify the required parameter 'marketplaceIds' is set
            AssertParameterProvided(marketplaceIds, nameof(marketplaceIds), nameof(GetCatalogItem));
            // Both lists are sent as single comma-joined values, for example ["A","B"] becomes
            // "A,B".
            var queryParams = new List<Parameter>();
            queryParams.Add(new QueryParameter("marketplaceIds", string.Join(",", marketplaceIds), true));
            // includedData is sent only when the caller supplies it, so otherwise the service's
            // default data set is returned.
            if (includedData is not null) queryParams.Add(new QueryParameter("includedData", string.Join(",", includedData), true));
            // The "CatalogItemsApi.GetCatalogItem" name is what SetCallInfoType splits on to find
            // the API type. asin goes into the path as given.
            return ApiClient.Get<Model.CatalogItems_2020_12_01.Item>($"{nameof(CatalogItemsApi)}.{nameof(GetCatalogItem)}", $"/catalog/2020-12-01/items/{asin}", queryParams);
        }
    }
}
