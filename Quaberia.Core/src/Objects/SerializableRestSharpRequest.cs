using RestSharp;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    // Serializable wrapper class for RestSharp.RestRequest
    public class SerializableRestSharpRequest
    {
        public string Resource { get; set; }
        public string Method { get; set; }

        [XmlArrayItem("Parameter")]
        public List<SerializableRestSharpParameter> Parameters { get; set; } = new List<SerializableRestSharpParameter>();

        public SerializableRestSharpRequest()
        {
            // Empty constructor required for serialization
        }

        // Implicit conversion operator to create SerializableRestSharpRequest from RestRequest;
        // parameters (query, URL segment, header and body) keep their values in string form
        public static implicit operator SerializableRestSharpRequest(RestRequest restSharpRequest)
        {
            var sRestSharpRequest = new SerializableRestSharpRequest();
            if (restSharpRequest != null)
            {
                sRestSharpRequest.Resource = restSharpRequest.Resource;
                sRestSharpRequest.Method = restSharpRequest.Method.ToString();
                sRestSharpRequest.Parameters = restSharpRequest.Parameters.Select(p => (SerializableRestSharpParameter)p).ToList();
            }
            return sRestSharpRequest;
        }
    }
}
