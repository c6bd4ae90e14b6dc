/*
 * Adapts Newtonsoft.Json to RestSharp's serializer interfaces, so one object acts as the REST
 * serializer, the request body serializer and the response deserializer. Serialize and Deserialize
 * each build a fresh JsonSerializer from InitialiseSerializer, so both directions use the same
 * settings. A Parameter is serialized by passing only its value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;
using System.IO;
using System.Linq;

using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; }

        public string[] AcceptedContentTypes { get; } = new[] { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public NewtonsoftJsonSerializer()
        {
            ContentType = global::RestSharp.Serializers.ContentType.Json;
        }

        public bool IsSupportedContentType(string contentType)
        {
            // Matching is ordinal and exact, so a case difference or a suffix such as ";
            // charset=utf-8" makes a type unsupported, and "*+json" only matches that literal
            // string.
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            var serializer = InitialiseSerializer();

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
            var serializer = InitialiseSerializer();

            using (var stringReader = new StringReader(response.Content))
            {
                using (JsonReader jsonTextReader = new JsonTextReader(stringReader))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }

        private JsonSerializer InitialiseSerializer()
        {
            // Null properties are left out when writing, and null JSON values are not assigned
            // when reading; the converter writes enums as their names rather than numbers.
            var serializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            serializer.Converters.Add(new StringEnumConverter());

            return serializer;
        }
    }
}
