/*
 * Plugs Newtonsoft.Json into RestSharp as both the request body serializer and the response
 * deserializer for the WordPress client. Null members are left out when writing and ignored when
 * reading. A content type is accepted only when it exactly matches, with case, one of the listed
 * types.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;

namespace Quaberia.SAAS.WordPress.Client
{
    public class WordPressJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        /// <summary>
        /// IsSupportedContentType compares these strings literally, so "*+json" is not treated as a
        /// wildcard.
        /// </summary>
        public string[] AcceptedContentTypes { get; } = new string[] {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json"
        };

        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat { get; } = DataFormat.Json;

        public string ContentType { get; set; }

        public WordPressJsonSerializer()
        {
            // Set in the constructor so that request bodies are sent as application/json unless
            // the caller changes it.
            ContentType = "application/json";
        }

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            var serializer = new JsonSerializer() { NullValueHandling = NullValueHandling.Ignore };
            using (var stringWriter = new StringWriter())
            {
                using (var jsonWriter = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(jsonWriter, obj);

                    return stringWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Serializes only the parameter's value, not its name.
        /// </summary>
        public string Serialize(Parameter parameter) => Serialize(parameter.Value);

        public T Deserialize<T>(RestResponse response)
        {
            var serializer = new JsonSerializer() { NullValueHandling = NullValueHandling.Ignore };
            // A null response body makes StringReader throw ArgumentNullException.
            using var stringReader = new StringReader(response.Content);
            using var jsonTextReader = new JsonTextReader(stringReader);
            return serializer.Deserialize<T>(jsonTextReader);
        }
    }
}
