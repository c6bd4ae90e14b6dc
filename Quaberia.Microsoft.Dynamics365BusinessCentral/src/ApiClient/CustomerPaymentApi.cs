/*
 * Reads, creates and updates customer payments through the shared client's Get, Post and Patch
 * calls. Get and Update address one record by id in parentheses, while List and Create work on the
 * customerPayments collection itself, and each call returns the parsed record or list.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Newtonsoft.Json.Linq;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class CustomerPaymentApi : BaseApi, IGettableApi<CustomerPayment>, ICreateableApi<CustomerPayment>, IUpdateableApi<CustomerPayment>
    {
        public CustomerPaymentApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public CustomerPayment Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<CustomerPayment>("customerPayments(" + id + ")", parameters);
        }

        public ListResponse<CustomerPayment> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<CustomerPayment>>("customerPayments", parameters);
        }

        public CustomerPayment Create(CustomerPayment record)
        {
            return ApiClient.Post<CustomerPayment>("customerPayments", record);
        }

        public CustomerPayment Update(CustomerPayment record)
        {
            // Update addresses the record by its own Id, so the record must carry one; a null Id
            // yields the path customerPayments().
            return ApiClient.Patch<CustomerPayment>("customerPayments(" + record.Id + ")", record);
        }
    }
}
