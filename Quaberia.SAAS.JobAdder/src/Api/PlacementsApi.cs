using System.Collections.Generic;
using Quaberia.SAAS.JobAdder.ApiClient;
using Quaberia.SAAS.JobAdder.Objects;
using RestSharp;

namespace Quaberia.SAAS.JobAdder.Api
{
    /// <summary>
    /// The placements of Job Adder, with their timesheets, companies and candidates. Each call
    /// takes its timeout in minutes and its number of retries.
    /// </summary>
    public class PlacementsApi : JobAdderApiClient
    {
        public PlacementsApi(JobAdderConnection connection) : base(connection)
        {
        }

        public PlacementsApi(JobAdderConnection connection, double timeout) : base(connection, timeout)
        {
        }

        /// <summary>
        /// One page of the placements that match the query parameters (e.g. updatedAt, limit, offset).
        /// </summary>
        public ApiResponse<Placement> GetPlacements(double timeout, int retries, List<Parameter> queryParameters)
        {
            return Execute<ApiResponse<Placement>>(Request("placements", queryParameters), timeout, retries);
        }

        public Placement GetPlacementById(int placementId, double timeout, int retries)
        {
            return Execute<Placement>(Request($"placements/{placementId}", null), timeout, retries);
        }

        /// <summary>
        /// The timesheets of a placement that match the query parameters (e.g. period).
        /// </summary>
        public ApiResponse<Timesheet> GetTimesheetByPlacementId(string placementId, double timeout, int retries, List<Parameter> queryParameters)
        {
            return Execute<ApiResponse<Timesheet>>(Request($"placements/{placementId}/timesheets", queryParameters), timeout, retries);
        }

        public Company GetCompanyById(int companyId, double timeout, int retries)
        {
            return Execute<Company>(Request($"companies/{companyId}", null), timeout, retries);
        }

        public Candidate GetCandidateById(int candidateId, double timeout, int retries)
        {
            return Execute<Candidate>(Request($"candidates/{candidateId}", null), timeout, retries);
        }

        private static RestRequest Request(string resource, List<Parameter> queryParameters)
        {
            var request = new RestRequest(resource, Method.Get);
            queryParameters?.ForEach(p => request.AddParameter(p));
            return request;
        }
    }
}
