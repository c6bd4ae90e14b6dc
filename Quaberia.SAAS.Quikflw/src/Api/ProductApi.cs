/*
 * Reads and writes products and their prices on the remote service. Lookups build GET requests for
 * product, price and price-list paths. ProcessProduct and ProcessProductPrice serialize the given
 * object into a JSON body and send it with whatever HTTP method the caller passes. Every call goes
 * through the shared client from QuikflwApi.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Api
{
    public class ProductApi : QuikflwApi
    {
        public ProductApi(QuikflwApiClient apiClient) : base(apiClient)
        {
        }

        public Product GetProductById(string Id)
        {
            var request = new RestRequest($"products/{Id}");

            return ApiClient.Execute<Product>(request);
        }

        public ApiResponse<Product> GetListOfProducts(List<Parameter> parameters)
        {
            var request = new RestRequest("products");

            return ApiClient.Execute<ApiResponse<Product>>(request, parameters);
        }

        /// <summary>
        /// Filters the product list by code through a query parameter and allows at most one match.
        /// Two products sharing a code throw, but zero matches or a null result are returned as is,
        /// so callers must still check Data.
        /// </summary>
        public ApiResponse<Product> GetProductByProductCode(string productCode)
        {
            var parameters = new List<Parameter>
            {
                new QueryParameter("productCode", productCode)
            };

            var result = ApiClient.Execute<ApiResponse<Product>>(new RestRequest("products"), parameters);

            if (result?.Data?.Count > 1)
            {
                throw new Exception($"Failed to match to single product in {Consts.SystemName}.");
            }

            return result;
        }

        public Product ProcessProduct(Product product, Method method)
        {
            var request = new RestRequest("products", method);
            // With ParameterType.RequestBody, RestSharp takes the first argument as the body's
            // content type, so the serialized product is sent as JSON.
            request.AddParameter("application/json", ApiClient.Serialize(product), ParameterType.RequestBody);

            return ApiClient.Execute<Product>(request);
        }

        public ProductPrice ProcessProductPrice(string productId, ProductPrice prodPrice, Method method)
        {
            var request = new RestRequest($"products/{productId}/prices", method);
            request.AddParameter("application/json", ApiClient.Serialize(prodPrice), ParameterType.RequestBody);

            return ApiClient.Execute<ProductPrice>(request);
        }

        public ApiResponse<ProductPrice> GetListOfProductPrices(string productId)
        {
            var request = new RestRequest($"products/{productId}/prices");

            return ApiClient.Execute<ApiResponse<ProductPrice>>(request);
        }

        public ApiResponse<PriceList> GetListOfPriceLists()
        {
            var request = new RestRequest("pricelist");

            return ApiClient.Execute<ApiResponse<PriceList>>(request);
        }

    }
}
