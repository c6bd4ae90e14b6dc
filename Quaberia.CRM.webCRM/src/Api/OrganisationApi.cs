using System.Net;
using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Reads, creates and updates organisations.
    /// </summary>
    internal class OrganisationApi
    {
        public ApiClient ApiClient { get; private set; }

        public OrganisationApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        /// <summary>
        /// The organisation with the id, or null when webCRM has none.
        /// </summary>
        public Organisation OrganisationsByIdGet(int id)
        {
            var response = ApiClient.Execute(ApiClient.NewRequest(Method.Get, "Organisations/" + id), true);
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            if (!response.IsSuccessful)
            {
                throw ApiClient.Error(response);
            }
            return ApiClient.Deserialize<Organisation>(response);
        }

        public void OrganisationsByIdPut(int id, Organisation organisation)
        {
            ApiClient.Execute(ApiClient.NewRequest(Method.Put, "Organisations/" + id, organisation));
        }

        /// <summary>
        /// Creates the organisation and gives it the id webCRM answers with.
        /// </summary>
        public int OrganisationsPost(Organisation organisation)
        {
            var id = ApiClient.Deserialize<int>(ApiClient.Execute(ApiClient.NewRequest(Method.Post, "Organisations", organisation)));
            organisation.Id = id;
            return id;
        }
    }
}
