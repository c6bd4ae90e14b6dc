/*
 * Lets RestSharp read and write bodies with a Newtonsoft JsonSerializer, the class serving as its
 * own serializer and deserializer; GitHubClient registers it through UseSerializer. Deserialize
 * reads the whole response content through a JSON text reader into the requested type. Serialize
 * writes an object, or a parameter's value, to a JSON string.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;

namespace Quaberia.Core.GitHub
{
    public class GitHubJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        private readonly JsonSerializer _serializer;

        public string[] AcceptedContentTypes { get; } = new string[] { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public GitHubJsonSerializer()
        {
            _serializer = new JsonSerializer();
        }

        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat { get; } = DataFormat.Json;

        public string ContentType { get; set; } = null;

        public bool IsSupportedContentType(string contentType)
        {
            // Matching is exact and case-sensitive, so "*+json" is compared literally and
            // "application/json; charset=utf-8" matches no entry.
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public T Deserialize<T>(RestResponse response)
        {
            T result = default;

            using (var stringReader = new StringReader(response.Content))
            {
                using (var jsonReader = new JsonTextReader(stringReader))
                {
                    result = _serializer.Deserialize<T>(jsonReader);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the parameter's Value is serialized, not its name.
        /// </summary>
        public string Serialize(Parameter parameter) => Serialize(parameter.Value);

        public string Serialize(object obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
                {
                    _serializer.Serialize(jsonWriter, obj);
                    return stringWriter.ToString();
                }
            }
        }
    }
}
