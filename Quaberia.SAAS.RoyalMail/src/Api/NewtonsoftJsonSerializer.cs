using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.SAAS.RoyalMail.Api
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;
        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        public string[] AcceptedContentTypes { get; } = { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public NewtonsoftJsonSerializer()
        {
            ContentType = "application/json";
        }

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            var serializer = InitialiseSerializer();

            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter))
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
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }

        private JsonSerializer InitialiseSerializer()
        {
            var toReturn = new JsonSerializer()
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            toReturn.Converters.Add(new StringEnumConverter());

            return toReturn;
        }
    }
}
