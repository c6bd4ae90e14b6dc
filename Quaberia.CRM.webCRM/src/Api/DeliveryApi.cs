using System.Collections.Generic;
using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Updates deliveries and reads their quotation lines.
    /// </summary>
    internal class DeliveryApi
    {
        public ApiClient ApiClient { get; private set; }

        public DeliveryApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        public void DeliveriesByIdPut(int id, Delivery delivery)
        {
            ApiClient.Execute(ApiClient.NewRequest(Method.Put, "Deliveries/" + id, delivery));
        }

        /// <summary>
        /// One page (numbered from 1) of the delivery's quotation lines.
        /// </summary>
        public List<QuotationLine> DeliveriesByIdQuotationLinesGet(int id, int page, int size)
        {
            var request = ApiClient.NewRequest(Method.Get, "Deliveries/" + id + "/QuotationLines");
            request.AddQueryParameter(Consts.Params.Page, page.ToString());
            request.AddQueryParameter(Consts.Params.Size, size.ToString());
            return ApiClient.Deserialize<List<QuotationLine>>(ApiClient.Execute(request)) ?? new List<QuotationLine>();
        }
    }
}
