/*
 * Reads clients and contacts from the remote service. Each method builds a RestSharp GET request
 * for one resource path and passes it to the shared client from QuikflwApi, which returns the
 * result typed as requested.
 */
using RestSharp;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Api
{
    public class ClientApi : QuikflwApi
    {
        public ClientApi(QuikflwApiClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// The id goes into the path unchanged, so "42" requests clients/42.
        /// </summary>
        public Objects.Client GetClientById(string id)
        {
            var request = new RestRequest($"clients/{id}");

            return ApiClient.Execute<Objects.Client>(request);
        }

        public ApiResponse<Objects.Client> GetGetListOfClients(List<Parameter> parameters)
        {
            var request = new RestRequest("clients");

            return ApiClient.Execute<ApiResponse<Objects.Client>>(request, parameters);
        }

        public Contact GetContactById(string id)
        {
            var request = new RestRequest($"contacts/{id}");

            return ApiClient.Execute<Contact>(request);
        }

        /// <summary>
        /// List calls return the ApiResponse wrapper, while single lookups by id return the bare
        /// object.
        /// </summary>
        public ApiResponse<Contact> GetListOfContacts(List<Parameter> parameters)
        {
            var request = new RestRequest("contacts");

            return ApiClient.Execute<ApiResponse<Contact>>(request, parameters);
        }

    }
}
