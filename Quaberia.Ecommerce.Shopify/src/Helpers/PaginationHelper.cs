/*
 * Collects every page of a Shopify list endpoint. The first request goes through a caller-supplied
 * function, and later pages follow the next link the client keeps from its latest response until
 * none remains. Each next link is split into a resource path and query parameters and replayed
 * through the client's generic Get. Records from each page's Values are appended in page order.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Helpers
{
    internal static class PaginationHelper
    {
        internal static List<TRecord> GetAllPages<TRecord, TList>(ShopifyRestApiClient client, Func<ShopifyRestApiClient, TList> getFunction) where TList : BaseListResponse<TRecord>, new()
        {
            var result = new List<TRecord>();
            string nextPage = null;

            bool hasMorePages = true;
            while (hasMorePages)
            {
                TList page;

                if (nextPage == null)
                {
                    page = getFunction(client);
                }
                else
                {
                    page = GetNextPage<TRecord, TList>(client, nextPage);
                }

                // The next link must be read right after each request, because LastLinkHeader
                // reflects whichever response the client received most recently.
                nextPage = client.LastLinkHeader?.Next;
                hasMorePages = (nextPage != null);

                result.AddRange(page.Values);
            }

            return result;
        }

        internal static TList GetNextPage<TRecord, TList>(ShopifyRestApiClient client, string nextPageLink) where TList : BaseListResponse<TRecord>, new()
        {
            var (resource, @params) = GetResourceAndParamsFromLink(nextPageLink);
            return client.Get<TList>(resource, @params);
        }

        private static (string, List<Parameter>) GetResourceAndParamsFromLink(string link)
        {
            var uri = new Uri(link);

            var resource = string.Empty;

            var startFound = false;
            // The resource is every path segment after the one starting with "2023-10"; for a path
            // ending ".../2023-10/orders.json?limit=50&page_info=abc" the result is "orders.json".
            for (var i = 0; i < uri.Segments.Length; i++)
            {
                if (startFound)
                {
                    resource += uri.Segments[i];
                }

                if (uri.Segments[i].StartsWith("2023-10"))
                {
                    startFound = true;
                }
            }

            var parameters = new List<Parameter>();
            var query = uri.Query;
            if (query.StartsWith("?"))
            {
                query = query.Substring(1);
            }
            var splitParams = query.Split('&');
            foreach (var param in splitParams)
            {
                var paramParts = param.Split('=');
                // Each name=value pair becomes a query parameter with encoding turned off, so
                // values copied from the link are not encoded a second time; the example gives
                // limit=50 and page_info=abc.
                parameters.Add(new QueryParameter(paramParts[0], paramParts[1], false));
            }

            return (resource, parameters);
        }
    }
}
