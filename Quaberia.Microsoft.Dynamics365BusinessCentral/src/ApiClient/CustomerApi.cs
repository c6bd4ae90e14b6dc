/*
 * Wraps the customers resource. Reads go through the client's Get, creation goes through Post to
 * the bare collection path, and changes go through Patch to the single-record path. Every method
 * uses the client that was passed to the base class.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="Customer">Customer</see> object.
    /// </summary>
    public class CustomerApi : BaseApi, IGettableApi<Customer>, ICreateableApi<Customer>, IUpdateableApi<Customer>
    {
        public CustomerApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public Customer Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<Customer>($"customers({id})", parameters);
        }

        public ListResponse<Customer> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Customer>>($"customers", parameters);
        }

        public Customer Create(Customer record)
        {
            return ApiClient.Post<Customer>($"customers", record);
        }

        public Customer Update(Customer record)
        {
            // The key comes from record.Id, so the record must hold the id of the customer to
            // change. The whole record object is passed as the request body, and the method
            // returns the client's Patch result.
            return ApiClient.Patch<Customer>($"customers({record.Id})", record);
        }
    }
}
