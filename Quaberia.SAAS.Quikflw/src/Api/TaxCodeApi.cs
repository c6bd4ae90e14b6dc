/*
 * Lists tax codes from the taxcodes resource through the shared client. Parameters are optional,
 * and when they are omitted, null is passed to the client unchanged.
 */
using RestSharp;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Api
{
    public class TaxCodeApi : QuikflwApi
    {
        public TaxCodeApi(QuikflwApiClient apiClient) : base(apiClient)
        {
        }

        public ApiResponse<TaxCode> GetListOfTaxCodes(List<Parameter> parameters = null)
        {
            var request = new RestRequest("taxcodes");

            return ApiClient.Execute<ApiResponse<TaxCode>>(request, parameters);
        }
    }
}
