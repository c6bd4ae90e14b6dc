using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class JournalApi : BaseApi, IGettableApi<Journal>, ICreateableApi<Journal>, IUpdateableApi<Journal>
    {
        public JournalApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Gets an journal by id
        /// </summary>
        /// <remarks>Returns an journal by Id</remarks>
        /// <exception cref="">Thrown when fails to make API call</exception>
        /// <param name="id">The journal id</param>
        /// <returns>Journal</returns>
        public Journal Get(string id, ODataParameters parameters = null)
        {
            // The id is inserted into the key segment as it is, with no escaping.
            return ApiClient.Get<Journal>("journals(" + id + ")", parameters);
        }

        public ListResponse<Journal> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Journal>>("journals", parameters);
        }

        public Journal Create(Journal record)
        {
            return ApiClient.Post<Journal>("journals", record);
        }

        public Journal Update(Journal record)
        {
            // Id is taken for the URL before Patch sets it to null on the passed record.
            return ApiClient.Patch<Journal>("journals(" + record.Id + ")", record);
        }
   
        /// <summary>
        /// Posts the journal through its bound action; it returns nothing, and an error status
        /// throws.
        /// </summary>
        public void Post(string id)
        {
            ApiClient.PerformAction("journals(" + id + ")/Microsoft.NAV.post");
        }

    }
}
