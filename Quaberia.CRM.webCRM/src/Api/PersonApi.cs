using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Creates and updates persons.
    /// </summary>
    internal class PersonApi
    {
        public ApiClient ApiClient { get; private set; }

        public PersonApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        public void PersonsByIdPut(int id, Person person)
        {
            ApiClient.Execute(ApiClient.NewRequest(Method.Put, "Persons/" + id, person));
        }

        /// <summary>
        /// Creates the person and gives it the id webCRM answers with.
        /// </summary>
        public int PersonsPost(Person person)
        {
            var id = ApiClient.Deserialize<int>(ApiClient.Execute(ApiClient.NewRequest(Method.Post, "Persons", person)));
            person.Id = id;
            return id;
        }
    }
}
