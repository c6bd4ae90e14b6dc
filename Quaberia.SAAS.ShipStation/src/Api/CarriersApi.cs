using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    /// <summary>
    /// Carrier and service lookups. Each call goes through ApiClient.CallApi.
    /// </summary>
    public class CarriersApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CarriersApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        public CarriersApi(ApiClient apiClient)
            : base(apiClient) { }

        /// <summary>
        /// List Carriers
        /// </summary>
        /// <returns>list of <see cref="Carrier"/></returns>
        public List<Carrier> ListCarriers()
        {
            return this.Client.CallApi<List<Carrier>>("carriers", Method.Get);
        }

        /// <summary>
        /// Get Carrier
        /// </summary>
        /// <param name="carrierCode"></param>
        /// <returns><see cref="Carrier"/></returns>
        public Carrier GetCarrier(string carrierCode)
        {
            // A null carrierCode is still put in the dictionary.
            var queryParams = new Dictionary<string, string>()
            {
                { "carrierCode", carrierCode }
            };
            // Uses the single-carrier path, and the reply is read as a single Carrier.
            return this.Client.CallApi<Carrier>("carriers/getcarrier", Method.Get, queryParams);
        }

        /// <summary>
        /// Lists the services of the one carrier named by carrierCode.
        /// </summary>
        public List<Service> ListServices(string carrierCode)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "carrierCode", carrierCode }
            };
            return this.Client.CallApi<List<Service>>("carriers/listservices", Method.Get, queryParams);
        }
    }
}
