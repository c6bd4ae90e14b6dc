/*
 * Plugs Json.NET into RestSharp as both serializer and deserializer. Request bodies and parameter
 * values are written with enums as strings and null properties left out. Responses are read with
 * the same settings. If parsing fails, the exception is caught, its message is kept in
 * LastDeserializationError, and default is returned, so the caller must check for a null result.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.BigCommerceV3.ApiClient
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        /// <summary>
        /// Holds the message of the most recent failed parse; a successful parse does not clear it,
        /// so it only has meaning right after a Deserialize that returned default.
        /// </summary>
        public string LastDeserializationError { get; private set; }

        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;

        public string[] AcceptedContentTypes { get; } = {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json"
        };

        public SupportsContentType SupportsContentType => IsSupportedContentType ;
        public DataFormat DataFormat { get; }
        public string ContentType { get; set; }

        public NewtonsoftJsonSerializer()
        {
            this.ContentType = "application/json";
        }
        /// <summary>
        /// Content types are compared as exact, case-sensitive strings, so the "*+json" entry
        /// matches only that literal text, not as a pattern.
        /// </summary>
        public bool IsSupportedContentType(string contentType) =>
            AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));

        public string Serialize(object obj)
        {
            var serializer = GetDefaultSerializer();

            using (var stringWriter = new StringWriter())
            {
                using (JsonWriter jsonTextWriter = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(jsonTextWriter, obj);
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
            var serializer = GetDefaultSerializer();

            using (var stringReader = new StringReader(response.Content))
            {
                using (JsonTextReader jsonTextReader = new JsonTextReader(stringReader))
                {
                    try
                    {
                        return serializer.Deserialize<T>(jsonTextReader);
                    }
                    catch (Exception ex)
                    {
                        // Swallowing the exception here is what leads Execute to report "Failed to
                        // parse the response" with this message attached.
                        LastDeserializationError = ex.Message;
                        return default(T);
                    }
                }
            }
        }

        private static JsonSerializer GetDefaultSerializer()
        {
            var serializer = new JsonSerializer();
            // Enums are read and written by name instead of number, and null-valued properties are
            // skipped when serializing, so unset nullable fields are not sent.
            serializer.Converters.Add(new StringEnumConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;
            return serializer;
        }
    }
}
