/*
 * Sends requests to the DPD API on behalf of one DPDConnection, using DPDSerializer for JSON.
 * While the connection has no live session it attaches Basic credentials; once it has one, each
 * request carries the account and session headers instead.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.DPD.Objects;

namespace Quaberia.SAAS.DPD.APIClient
{
    public class DPDAPIClient : RestClient, IQuaberiaRestClient
    {
        public DPDConnection Connection { get; set; }
        public bool SaveAPIDataToFile { get; set; } = false;

        public DPDAPIClient(DPDConnection connection) : base("https://api.dpd.co.uk/")
        {
            Connection = connection;

            if (!Connection.IsOpen || string.IsNullOrEmpty(Connection.Session))
            {
                // Without a live session requests carry Basic credentials, as the login in
                // DPDConnection.Open needs; with one, the GeoSession header added in Execute is
                // used instead.
                Authenticator = new DPDAuthenticator(Connection.Username, Connection.Password);
            }

            this.SetupRestClientFromQuaberiaSettings();
            this.UseSerializer(() => new DPDSerializer());
        }

        public RestResponse<T> Execute<T>(RestRequest request) where T : class, new()
        {
            return this.Deserialize<T>(Execute(request));
        }
        
        public RestResponse Execute(RestRequest request)
        {
            // A header the caller already added is left in place; for example, account number 123
            // adds "GeoClient: account/123".
            if (!string.IsNullOrEmpty(Connection.AccountNumber) && !request.Parameters.Any(p => p.Name == "GeoClient"))
            {
                request.AddHeader("GeoClient", string.Format("account/{0}", Connection.AccountNumber));
            }

            if (Connection.IsOpen && !string.IsNullOrEmpty(Connection.Session) && !request.Parameters.Any(p => p.Name == "GeoSession"))
            {
                request.AddHeader("GeoSession", Connection.Session);
            }

            request.SaveToFile(this, "DPD");
            // Blocks until the asynchronous call finishes, so callers get a synchronous result.
            var response = this.ExecuteAsync(request).Result;
            response.SaveToFile(this, "DPD");
            return response;
        }
    }
}
