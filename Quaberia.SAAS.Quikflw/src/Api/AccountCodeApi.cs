/*
 * Fetches account codes from the accountcodes resource. It builds a RestSharp request and hands
 * it, with the caller's parameters, to the shared client inherited from QuikflwApi.
 */
using RestSharp;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Api
{
    public class AccountCodeApi : QuikflwApi
    {
        private ApiResponse<AccountCode> CachedAccountCodes { get; set; }

        public AccountCodeApi(QuikflwApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Returns the ApiResponse wrapper; any filtering or paging comes only from the supplied
        /// parameters.
        /// </summary>
        public ApiResponse<AccountCode> GetListOfAccountCodes(List<Parameter> parameters)
        {
            var request = new RestRequest("accountcodes");

            return ApiClient.Execute<ApiResponse<AccountCode>>(request, parameters);
        }
    }
}
