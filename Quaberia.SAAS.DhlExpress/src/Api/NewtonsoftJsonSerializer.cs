/*
 * Serves as both RestSharp's serializer and deserializer, returning itself from the Serializer and
 * Deserializer properties. Each call builds a fresh Json.NET serializer that leaves out null
 * properties and writes enums as strings, so PackageTypeCodeEnum._3BX becomes "3BX" through its
 * EnumMember value. Responses are read straight from the response text into the requested type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;

namespace Quaberia.SAAS.DhlExpress.Api
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public NewtonsoftJsonSerializer()
        {
            this.ContentType = "application/json";
        }

        public ISerializer Serializer { get { return this; } }

        public IDeserializer Deserializer { get { return this; } }

        public SupportsContentType SupportsContentType
        {
            get { return IsSupportedContentType; }
        }

        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        public string[] AcceptedContentTypes { get; } =
        {
            "application/json", "text/json", "text/x-json", "text/javascript", "*+json"
        };

        public bool IsSupportedContentType(string contentType)
        {
            // The comparison is exact and case-sensitive, so a header value with extra parameters
            // such as a charset suffix does not match any entry.
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            var serializer = InitialiseSerializer();

            using (var stringWriter = new StringWriter())
            using (var jsonWriter = new JsonTextWriter(stringWriter))
            {
                serializer.Serialize(jsonWriter, obj);
                return stringWriter.ToString();
            }
        }

        public string Serialize(Parameter parameter)
        {
            // Only the parameter's Value is written; its name is not part of the output.
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(RestResponse response)
        {
            var serializer = InitialiseSerializer();

            // A response with null Content makes StringReader throw before any parsing starts.
            using (var stringReader = new StringReader(response.Content))
            using (var jsonReader = new JsonTextReader(stringReader))
            {
                return serializer.Deserialize<T>(jsonReader);
            }
        }

        private JsonSerializer InitialiseSerializer()
        {
            // Ignore drops null properties when writing; when reading, a JSON null leaves the
            // target member at its default.
            var serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
            serializer.Converters.Add(new StringEnumConverter());
            return serializer;
        }
    }
}
