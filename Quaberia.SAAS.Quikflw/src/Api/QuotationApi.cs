/*
 * Reads quotations and their statuses from the remote service. It builds a GET request for each
 * resource path and hands it to the shared client inherited from QuikflwApi.
 */
using RestSharp;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Api
{
    public class QuotationApi : QuikflwApi
    {
        public QuotationApi(QuikflwApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Parameters default to null, so callers can fetch every status with no arguments; the
        /// null is passed to the client unchanged.
        /// </summary>
        public ApiResponse<QuotationStatus> GetQuotationStatuses(
            List<Parameter> parameters = null)
        {
            var request = new RestRequest("quotationstatuses");

            return ApiClient.Execute<ApiResponse<QuotationStatus>>(request, parameters);
        }

        public Quotation GetQuotationById(string Id)
        {
            var request = new RestRequest($"quotations/{Id}");

            return ApiClient.Execute<Quotation>(request);
        }

        public ApiResponse<Quotation> GetListOfQuotations(List<Parameter> parameters)
        {
            var request = new RestRequest("quotations");

            return ApiClient.Execute<ApiResponse<Quotation>>(request, parameters);
        }
    }
}
