using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class PaymentMethodApi : BaseApi, IGettableApi<PaymentMethod>, ICreateableApi<PaymentMethod>, IUpdateableApi<PaymentMethod>
    {
        /// <summary>
        /// Reads, creates and updates payment methods through the shared client.
        /// </summary>
        public PaymentMethodApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Gets an paymentMethod by id
        /// </summary>
        /// <remarks>Returns an paymentMethod by Id</remarks>
        /// <exception cref="">Thrown when fails to make API call</exception>
        /// <param name="id">The paymentMethod id</param>
        /// <returns>PaymentMethod</returns>
        public PaymentMethod Get(string id, ODataParameters parameters = null)
        {
            // The id is concatenated into the key segment as it is, so callers pass the raw id.
            return ApiClient.Get<PaymentMethod>("paymentMethods(" + id + ")", parameters);
        }

        /// <summary>
        /// Returns all paymentMethods
        /// </summary>
        /// <exception cref="">Thrown when fails to make API call (NotFound)</exception>
        /// <returns>PaymentMethod</returns>
        public ListResponse<PaymentMethod> List(ODataParameters parameters = null)
        {
            // Returns the whole list response; paging and filtering come only from parameters.
            return ApiClient.Get<ListResponse<PaymentMethod>>("paymentMethods", parameters);
        }

        public PaymentMethod Create(PaymentMethod record)
        {
            return ApiClient.Post<PaymentMethod>("paymentMethods", record);
        }

        public PaymentMethod Update(PaymentMethod record)
        {
            // Id is read for the path first; Patch then clears it on this same record, so the
            // caller's copy loses it.
            return ApiClient.Patch<PaymentMethod>("paymentMethods(" + record.Id + ")", record);
        }
    }
}
