/*
 * Sends dashboards to the remote service over REST. Each call builds a fresh client from the base
 * URL, applies the shared settings, blocks on the async request and turns failures into
 * exceptions.
 */
using System;
using System.Net;

using RestSharp;
using RestSharp.Serializers.Xml;

using Quaberia.Core.Extensions;
using Quaberia.Dashboards.Common.Models;

namespace Quaberia.Dashboards.Core.Api {
    public class DashboardApiClient {

        /// <summary>
        /// Uploads the dashboard.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        public static void UploadDashboard(Dashboard dashboard) {
            var restClient = new RestClient(Consts.Api.BaseUrl);
            restClient.SetupRestClientFromQuaberiaSettings();
            restClient.UseDotNetXmlSerializer();
            var request = new RestRequest("api", Method.Get);
            request.AddXmlBody(dashboard, "application/xml");
            // Waiting on Result makes the call synchronous, and a faulted task rethrows wrapped in
            // an AggregateException.
            var response = restClient.PostAsync(request).Result;
            if (!response.IsSuccessful) {
                // A transport error is rethrown as is; otherwise the status is reported, e.g. 400
                // gives "400 - BadRequest" followed by the response body.
                if (response.ErrorException != null) {                    
                    throw response.ErrorException;
                }
                throw new Exception($"{(int)response.StatusCode} - {response.StatusCode}{Environment.NewLine}{response.Content}");
            }
        }

        /// <summary>
        /// Deletes the dashboard.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public static bool DeleteDashboard(string id) {
            var restClient = new RestClient(Consts.Api.BaseUrl);
            restClient.SetupRestClientFromQuaberiaSettings();
            var request = new RestRequest($"api/{id}", Method.Get);
            var response = restClient.DeleteAsync(request).Result;
            // NotFound is checked before success, so a missing id yields false instead of an
            // exception.
            if (response.StatusCode == HttpStatusCode.NotFound) {
                return false;
            }
            if (response.IsSuccessful) {
                return true;
            }
            if (response.ErrorException != null) {
                throw response.ErrorException;
            }
            // Unlike upload, the body is left out here, e.g. 500 gives "500 -
            // InternalServerError".
            throw new Exception($"An unexpected error occurred: {(int)response.StatusCode} - {response.StatusCode}");
        }
    }
}
