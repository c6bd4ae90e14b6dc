using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class ItemApi : BaseApi, IGettableApi<Item>, ICreateableApi<Item>, IUpdateableApi<Item>
    {
        public ItemApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Gets an item by id
        /// </summary>
        /// <remarks>Returns an item by Id</remarks>
        /// <exception cref="">Thrown when fails to make API call</exception>
        /// <param name="id">The Dynamics item id</param>
        /// <returns>Item</returns>
        public Item Get(string id, ODataParameters parameters = null)
        {
            // The id goes straight into the path, so it must be in the form the key segment
            // expects; an empty id gives "items()".
            return ApiClient.Get<Item>("items(" + id + ")", parameters);
        }

        public ListResponse<Item> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Item>>("items", parameters);
        }

        public Item Create(Item record)
        {
            return ApiClient.Post<Item>("items", record);
        }

        public Item Update(Item record)
        {
            // record.Id is read here before Patch clears it on the record.
            return ApiClient.Patch<Item>("items(" + record.Id + ")", record);
        }
    }
}
