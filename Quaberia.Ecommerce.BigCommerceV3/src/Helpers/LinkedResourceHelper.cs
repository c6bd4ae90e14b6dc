/*
 * Follows a linked-resource URL found in an API record and fills that resource's records list. The
 * absolute URL must start with the client's base URL. That prefix is removed, the rest is fetched
 * through the client's Get, and the reply is flattened with GetRecords. A null resource or empty
 * URL leaves it unchanged.
 */
using System;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Helpers
{
    public class LinkedResourceHelper
    {
        private readonly BigCommerceApiClient _client;
        private readonly string _baseUrl;

        public LinkedResourceHelper(BigCommerceApiClient client)
        {
            _client = client;
            _baseUrl = _client.BaseUrl.ToString();
        }

        /// <summary>
        /// Linked resources are v2 lists, read as bare arrays.
        /// </summary>
        public void FetchLinkedData<TRecord>(LinkedResource<TRecord> linkedResource)
        {
            FetchLinkedData<TRecord, ApiResponseV2Array<TRecord>>(linkedResource);
        }

        public void FetchLinkedData<TRecord, TResponse>(LinkedResource<TRecord> linkedResource) where TResponse : IApiResponse<TRecord>, new()
        {
            if (linkedResource != null && !string.IsNullOrEmpty(linkedResource.url))
            {
                var relativeUrl = linkedResource.url;
                if (!relativeUrl.StartsWith(_baseUrl))
                {
                    throw new Exception($"Unexpected linked resource url '{relativeUrl}'. Does not match the base URL '{_baseUrl}'");
                }
                relativeUrl = relativeUrl.Substring(_baseUrl.Length);
                var linkedResourceResponse = _client.Get<TResponse>(relativeUrl);
                linkedResource.records = linkedResourceResponse.GetRecords();
            }
        }
    }
}
