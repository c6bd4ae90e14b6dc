using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the product API.
    /// </summary>
    public class ProductApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ProductApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public ProductApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Retrieves a single product.
        /// </summary>
        /// <param name="productId">The ID for the product.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns></returns>
        public ProductResponse GetProduct(long productId, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            // An empty field list is treated as no list, and the full product is requested.
            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<ProductResponse>($"products/{productId}.json", parameters);
        }

        /// <summary>
        /// Gets a list of products.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="createdAtMin">Show products created after the date.</param>
        /// <param name="updatedAtMin">Show products last updated after the date.</param>
        /// <param name="publishedStatus">Filter by the published status of the product.</param>
        /// <param name="ids">Retrieve only products specified by a comma-separated list of product IDs.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns></returns>
        public ProductListResponse GetProducts(int? limit = null, DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string publishedStatus = null, IEnumerable<long> ids = null, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            // The published status is passed verbatim; its allowed values are checked by the
            // server.
            if (!String.IsNullOrEmpty(publishedStatus))
            {
                parameters.Add(new QueryParameter("published_status", publishedStatus));
            }

            // Ids are added before fields. The order of the query parameters carries no meaning.
            if ((ids != null) && (ids.Count() > 0))
            {
                parameters.Add(new QueryParameter("ids", String.Join(",", ids)));
            }

            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<ProductListResponse>("products.json", parameters);
        }

        /// <summary>
        /// Retrieves a count of products.
        /// </summary>
        /// <param name="createdAtMin">Show products created after the date.</param>
        /// <param name="updatedAtMin">Show products last updated after the date.</param>
        /// <param name="publishedStatus">Filter by the published status of the product.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns>A count of products in a shop's catalog.</returns>
        public CountResponse GetProductCount(DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string publishedStatus = null, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (!String.IsNullOrEmpty(publishedStatus))
            {
                parameters.Add(new QueryParameter("published_status", publishedStatus));
            }

            // A fields filter is forwarded even to the count endpoint, which returns only a
            // number.
            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<CountResponse>("products/count.json", parameters);
        }

        /// <summary>
        /// Creates a new product.
        /// </summary>
        /// <param name="product">The product to create.</param>
        public ProductResponse CreateProduct(Product product)
        {
            // The same envelope type carries the product out and reads the created product back,
            // including the ids the server assigned.
            var request = new ProductResponse
            {
                Product = product
            };

            return ApiClient.Post<ProductResponse, ProductResponse>("products.json", request);
        }

        /// <summary>
        /// Updates an existing product.
        /// </summary>
        /// <param name="product">The product to update.</param>
        /// <param name="productId">The ID for the product.</param>
        public ProductResponse UpdateProduct(long productId, Product product)
        {
            // The product id comes from the argument, not from the product object.
            var request = new ProductResponse
            {
                Product = product
            };

            return ApiClient.Put<ProductResponse, ProductResponse>($"products/{productId}.json", request);
        }

        /// <summary>
        /// Retrieves a single product variant.
        /// </summary>
        /// <param name="variantId">The ID for the variant.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns></returns>
        public VariantResponse GetVariant(long variantId, IEnumerable<string> fields = null)
        {
            // Variants are fetched by their own id, without the id of the parent product.
            var parameters = new List<Parameter>();

            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<VariantResponse>($"variants/{variantId}.json", parameters);
        }
    }
}
