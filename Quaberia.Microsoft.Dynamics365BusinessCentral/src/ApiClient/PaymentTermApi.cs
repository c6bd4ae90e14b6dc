using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class PaymentTermApi : BaseApi, IGettableApi<PaymentTerm>, ICreateableApi<PaymentTerm>, IUpdateableApi<PaymentTerm>
    {
        /// <summary>
        /// Reads, creates and updates payment terms through the shared client.
        /// </summary>
        public PaymentTermApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Gets an paymentTerm by id
        /// </summary>
        /// <remarks>Returns an paymentTerm by Id</remarks>
        /// <exception cref="">Thrown when fails to make API call</exception>
        /// <param name="id">The paymentTerm id</param>
        /// <returns>PaymentTerm</returns>
        public PaymentTerm Get(string id, ODataParameters parameters = null)
        {
            // The id goes unescaped into the key segment of the path.
            return ApiClient.Get<PaymentTerm>("paymentTerms(" + id + ")", parameters);
        }

        /// <summary>
        /// Returns all paymentTerms
        /// </summary>
        /// <exception cref="">Thrown when fails to make API call (NotFound)</exception>
        /// <returns>PaymentTerm</returns>
        public ListResponse<PaymentTerm> List(ODataParameters parameters = null)
        {
            // Without Top or Skip no order is forced, so the server's default order applies.
            return ApiClient.Get<ListResponse<PaymentTerm>>("paymentTerms", parameters);
        }

        public PaymentTerm Create(PaymentTerm record)
        {
            return ApiClient.Post<PaymentTerm>("paymentTerms", record);
        }

        public PaymentTerm Update(PaymentTerm record)
        {
            // The resource path is built before Patch sets record.Id to null, so a later Update on
            // the same object has no id.
            return ApiClient.Patch<PaymentTerm>("paymentTerms(" + record.Id + ")", record);
        }
    }
}
