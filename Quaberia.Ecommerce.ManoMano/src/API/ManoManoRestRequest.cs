using System.Collections.Specialized;
using Newtonsoft.Json;
using RestSharp;

namespace Quaberia.Ecommerce.ManoMano.API
{
    /// <summary>
    /// A request to the Mano Mano API.
    /// </summary>
    public class ManoManoRestRequest : RestRequest
    {
        public ManoManoRestRequest()
        {
        }

        public ManoManoRestRequest(string resource, Method method) : base(resource, method)
        {
        }

        /// <summary>
        /// Sends the object as the JSON body, written by Json.NET so the models' JsonProperty names are used.
        /// </summary>
        public void AddJsonBody(object body)
        {
            this.AddStringBody(JsonConvert.SerializeObject(body), DataFormat.Json);
        }

        /// <summary>
        /// Adds every value of the collection to the query string.
        /// </summary>
        public void AddQueryParameters(NameValueCollection queryParameters)
        {
            foreach (string key in queryParameters.AllKeys)
                this.AddQueryParameter(key, queryParameters[key]);
        }
    }
}
