/*
 * Adapts a Newtonsoft.Json serializer to RestSharp's serializer interfaces, so one object both
 * writes request bodies and reads response bodies as JSON. The rest client registers Default
 * through UseSerializer, which writes enum values as their names and drops null properties from
 * outgoing bodies. RestSharp uses this deserializer for a response when IsSupportedContentType
 * accepts that response's content type.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;
using System.IO;

namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    // Custom NewtonsoftJson serializer and deserializer
    public class NewtonsoftJsonSerializer : RestSharp.Serializers.IRestSerializer, RestSharp.Serializers.ISerializer, RestSharp.Serializers.IDeserializer
    {
        private readonly Newtonsoft.Json.JsonSerializer _serializer;

        /// <summary>
        /// ContentType is fixed to JSON here, and the settings of the supplied serializer apply to
        /// every call.
        /// </summary>
        public NewtonsoftJsonSerializer(Newtonsoft.Json.JsonSerializer serializer)
        {
            ContentType = "application/json";
            _serializer = serializer;
        }

        /// <summary>
        /// Each read builds a new serializer and wrapper, so changing the settings of one instance
        /// does not affect later reads of Default.
        /// </summary>
        public static NewtonsoftJsonSerializer Default
        {
            get
            {
                var serializer = new Newtonsoft.Json.JsonSerializer();
                serializer.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
                serializer.NullValueHandling = NullValueHandling.Ignore;
                return new NewtonsoftJsonSerializer(serializer);
            }
        }

        public RestSharp.Serializers.ISerializer Serializer => this;
        public RestSharp.Serializers.IDeserializer Deserializer => this;

        public string[] AcceptedContentTypes { get; } = new[]
        {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json",
        };

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        /// <summary>
        /// Matching is an exact, case-sensitive ordinal comparison against the listed strings.
        /// </summary>
        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public DataFormat DataFormat { get; }
        public string ContentType { get; set; }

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

        /// <summary>
        /// Only the parameter's Value is written, so its name and type are not part of the output.
        /// </summary>
        public string Serialize(RestSharp.Parameter parameter)
        {
            return Serialize((object)parameter.Value);
        }

        /// <summary>
        /// Reads the raw Content string of the response and has the configured serializer convert
        /// it to T.
        /// </summary>
        public T Deserialize<T>(RestSharp.RestResponse response)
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
