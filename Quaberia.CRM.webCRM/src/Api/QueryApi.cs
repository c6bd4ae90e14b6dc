using System.Collections.Generic;
using Quaberia.CRM.webCRM.Client;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Runs webCRM queries (SQL-like scripts) a page at a time.
    /// </summary>
    internal class QueryApi
    {
        public ApiClient ApiClient { get; private set; }

        public QueryApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        /// <summary>
        /// One page (numbered from 1) of the rows the script selects, read as T.
        /// </summary>
        public List<T> QueriesGet<T>(int page, int size, string script)
        {
            var request = ApiClient.NewRequest(Method.Get, Consts.Endpoints.Queries);
            request.AddQueryParameter(Consts.Params.Script, script);
            request.AddQueryParameter(Consts.Params.Page, page.ToString());
            request.AddQueryParameter(Consts.Params.Size, size.ToString());
            return ApiClient.Deserialize<List<T>>(ApiClient.Execute(request)) ?? new List<T>();
        }
    }
}
