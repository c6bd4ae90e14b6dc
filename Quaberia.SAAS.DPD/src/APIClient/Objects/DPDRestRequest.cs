/*
 * Presets a request to send its body as JSON and to ask for JSON back.
 */
using RestSharp;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class DPDRestRequest : RestRequest
    {
        public DPDRestRequest()
        {
            RequestFormat = RestSharp.DataFormat.Json;
            this.AddHeader("Accept", "application/json");
        }
    }
}
