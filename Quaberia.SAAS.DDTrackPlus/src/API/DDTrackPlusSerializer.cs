using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.SAAS.DDTrackPlus.API
{
    /// <summary>
    /// Newtonsoft-based serialiser for the DD Track+ request bodies and responses; null values are
    /// left out of the bodies.
    /// </summary>
    public class DDTrackPlusSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        private readonly JsonSerializer _serializer = new JsonSerializer
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; } = "application/json";

        public string[] AcceptedContentTypes { get; } = { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter))
                {
                    _serializer.Serialize(jsonTextWriter, obj);

                    return stringWriter.ToString();
                }
            }
        }

        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(RestResponse response)
        {
            using (var stringReader = new StringReader(response.Content))
            {
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    return _serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }
    }
}
