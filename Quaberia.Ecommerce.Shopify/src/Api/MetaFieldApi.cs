using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the meta fields API.
    /// </summary>
    public class MetaFieldApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="MetaFieldApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public MetaFieldApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Retrieves a list of metafields that belong to a resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="recordId">The ID for the record.</param>
        /// <param name="key">The key for the metafield.</param>
        /// <param name="nameSpace">An identifier like yourapp--information, used to group 
        /// keys for a metafield. Filter results by namespace.</param>
        /// <param name="type">The information type of the metafield.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns>A list of metafields.</returns>
        public MetaFieldListResponse GetMetaFields(string resource, long recordId, string key = null, string nameSpace = null, string type = null, IEnumerable<string> fields = null)
        {
            // Every filter is optional. With none set, all metafields of the record are requested.
            var parameters = new List<Parameter>();

            if (!String.IsNullOrEmpty(key))
            {
                parameters.Add(new QueryParameter("key", key));
            }

            if (!String.IsNullOrEmpty(nameSpace))
            {
                parameters.Add(new QueryParameter("namespace", nameSpace));
            }

            if (!String.IsNullOrEmpty(type))
            {
                parameters.Add(new QueryParameter("type", type));
            }

            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            // The resource is inserted into the path verbatim, so it must be the plural path
            // segment used by the server, such as "products". A null resource yields a path that
            // starts with "/".
            return ApiClient.Get<MetaFieldListResponse>($"{resource}/{recordId}/metafields.json", parameters);
        }

        /// <summary>
        /// Creates a new metafield.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="recordId">The ID for the record.</param>
        /// <param name="metaField">The metafield to create.</param>
        /// <returns></returns>
        public MetaFieldResponse CreateMetaField(string resource, long recordId, MetaField metaField)
        {
            var request = new MetaFieldResponse
            {
                MetaField = metaField
            };

            // The metafield goes in an envelope of the same type that the response is read into.
            return ApiClient.Post<MetaFieldResponse, MetaFieldResponse>($"{resource}/{recordId}/metafields.json", request);
        }

        /// <summary>
        /// Updates an existing metafield.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="recordId">The ID for the record.</param>
        /// <param name="metaFieldId">The metafield ID.</param>
        /// <param name="metaField">The metafield to update.</param>
        /// <returns></returns>
        public MetaFieldResponse UpdateMetaField(string resource, long recordId, long metaFieldId, MetaField metaField)
        {
            var request = new MetaFieldResponse
            {
                MetaField = metaField
            };

            // The metafield id is taken from the argument rather than from the metaField object,
            // so the two can differ.
            return ApiClient.Put<MetaFieldResponse, MetaFieldResponse>($"{resource}/{recordId}/metafields/{metaFieldId}.json", request);
        }
    }
}
