/*
 * Handles JSON conversion for the DPD REST client with Newtonsoft.Json, so the JsonProperty names
 * and JsonConverter attributes on the model types are honoured. One object acts as serializer,
 * deserializer and content-type checker. Each call builds a fresh default JsonSerializer, so no
 * settings carry over between calls.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Quaberia.SAAS.DPD.APIClient
{
    public class DPDSerializer : ISerializer, IDeserializer, IRestSerializer
    {
        public string[] AcceptedContentTypes { get; } = new[]
        {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json"
        };
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;
        public RestSharp.Serializers.SupportsContentType SupportsContentType
        {
            get
            {
                return IsSupportedContentType;
            }
        }

        public DataFormat DataFormat { get; } = DataFormat.Json;
        public string ContentType { get; set; }

        public DPDSerializer()
        {
            this.ContentType = "application/json";
        }

        public bool IsSupportedContentType(string contentType)
        {
            // The comparison is exact and case-sensitive, so a value carrying parameters, such as
            // "application/json; charset=utf-8", or differing in case matches no entry.
            return AcceptedContentTypes.Any(
                c => c.Equals(contentType,
                    StringComparison.Ordinal));
        }

        public T Deserialize<T>(RestResponse response)
        {
            T returnObj = default(T);
            JsonSerializer serializer = new JsonSerializer();

            // Requires response.Content to be non-null, since Encoding.UTF8.GetBytes throws on a
            // null string.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(response.Content)))
            {
                using (StreamReader streamReader = new StreamReader(stream))
                {
                    using (JsonReader jsonReader = new JsonTextReader(streamReader))
                    {
                        returnObj = serializer.Deserialize<T>(jsonReader);
                    }
                }
            }

            return returnObj;
        }

        public string Serialize(object obj)
        {
            JsonSerializer serializer = new JsonSerializer();
            // Null properties are written as JSON null rather than left out, so unset nullable
            // fields of the request models still appear in the body.
            serializer.NullValueHandling = NullValueHandling.Include;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(jsonWriter, obj);
                    return stringWriter.ToString();
                }
            }
        }

        public string Serialize(Parameter parameter)
        {
            // Only the parameter's value is serialized, not its name.
            return Serialize(parameter.Value);
        }
    }
}
