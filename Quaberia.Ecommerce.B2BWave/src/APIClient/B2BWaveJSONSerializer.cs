using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.B2BWave.APIClient
{
    /// <summary>
    /// Writes request bodies with Newtonsoft.Json, leaving out null values and wrapping the record
    /// under the name of its B2BWaveJSONRoot attribute.
    /// </summary>
    public class B2BWaveJSONSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public B2BWaveJSONSerializer()
        {
            ContentType = "application/json";
        }

        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;

        public string[] AcceptedContentTypes { get; } = new[] { "application/json", "text/json" };

        public SupportsContentType SupportsContentType => contentType => AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; }

        public string Serialize(object obj)
        {
            if (obj == null)
                return null;

            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            var root = (B2BWaveJSONRootAttribute)Attribute.GetCustomAttribute(obj.GetType(), typeof(B2BWaveJSONRootAttribute));
            object body = root == null ? obj : new Dictionary<string, object> { { root.Root, obj } };

            return JsonConvert.SerializeObject(body, settings);
        }

        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(RestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }

    /// <summary>
    /// The error body the API answers a refused request with.
    /// </summary>
    public class B2BWaveGenericAPIError
    {
        public string Status { get; set; }

        public string Error { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// A request as written to the debug log files.
    /// </summary>
    [Serializable]
    public class B2BWaveRestAPIRequest
    {
        public string Resource { get; set; }

        public B2BWaveAPIUri Address { get; set; }

        public List<B2BWaveAPIHeader> Headers { get; set; } = new List<B2BWaveAPIHeader>();
    }

    /// <summary>
    /// A response as written to the debug log files.
    /// </summary>
    [Serializable]
    public class B2BWaveRestResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }

        public B2BWaveAPIUri ResponseUri { get; set; }

        public string ErrorMessage { get; set; }

        public List<B2BWaveAPIHeader> Headers { get; set; } = new List<B2BWaveAPIHeader>();
    }

    /// <summary>
    /// An address in a form the XML serializer can write.
    /// </summary>
    [Serializable]
    public class B2BWaveAPIUri
    {
        public string Value { get; set; }

        public static explicit operator B2BWaveAPIUri(Uri uri)
        {
            return uri == null ? null : new B2BWaveAPIUri { Value = uri.ToString() };
        }
    }

    /// <summary>
    /// A header or parameter as written to the debug log files.
    /// </summary>
    [Serializable]
    public class B2BWaveAPIHeader
    {
        public B2BWaveAPIHeader()
        {
        }

        public B2BWaveAPIHeader(string name, object value, string type)
        {
            Name = name;
            Value = value?.ToString();
            Type = type;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Type { get; set; }
    }
}
