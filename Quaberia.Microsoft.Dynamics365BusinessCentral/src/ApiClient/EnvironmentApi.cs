/*
 * Reads Business Central environments through the shared client. Get fetches one environment by id
 * and List returns them all in a ListResponse. Both go through the client's Get<T>, so OData
 * options, throttling retries and error handling all come from there.
 */
using System;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Environment = Quaberia.Microsoft.Dynamics365BusinessCentral.Model.Environment;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class EnvironmentApi : BaseApi, IGettableApi<Environment>
    {
        public EnvironmentApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public Environment Get(string id, ODataParameters parameters = null)
        {
            // The id goes straight into the path, so "Production" gives
            // environments/v1.1/Production, relative to the client's base URL.
            return ApiClient.Get<Environment>($"environments/v1.1/{id}", parameters);
        }

        /// <summary>
        /// Get all environments
        /// </summary>
        /// <remarks>
        /// Returns a collection of environments</remarks>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns></returns>
        public ListResponse<Environment> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Environment>>("environments/v1.1", parameters);
        }

    }
}
