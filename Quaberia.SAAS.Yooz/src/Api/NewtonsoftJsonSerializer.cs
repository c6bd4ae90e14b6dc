/*
 * Plugs Newtonsoft.Json into RestSharp. One instance acts as both serializer and deserializer for
 * request bodies and responses, and every call builds the same configuration: nulls are omitted
 * and enums are written as their names. RestSharp asks IsSupportedContentType whether a response's
 * content type is one this serializer handles, and then calls Deserialize on the response's text
 * content.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;

namespace Quaberia.SAAS.Yooz.Api
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        /// <summary>
        /// Content types reported as handled, with each entry including "*+json" compared as
        /// literal text.
        /// </summary>
        public string[] AcceptedContentTypes { get; } = new[] {"application/json", // http://www.iana.org/assignments/media-types/application/json
                                                               "text/json", // http://www.iana.org/assignments/media-types/text/json
                                                               "text/x-json",
                                                               "text/javascript", // http://www.iana.org/assignments/media-types/text/javascript
                                                               "*+json" // http://www.rfc-editor.org/rfc/rfc6839.txt
                                                               };

        public NewtonsoftJsonSerializer()
        {
            ContentType = "application/json";
        }

        #region IRestSerializer
        /// <summary>
        /// The same instance fills both the serializer and deserializer roles, so both share the
        /// settings below.
        /// </summary>
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        public bool IsSupportedContentType(string contentType)
        {
            // Uses an exact, case-sensitive comparison against the list, so "Application/JSON" or
            // a value carrying a charset suffix does not match.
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

        /// <summary>
        /// Reads response.Content as text, so the configured serializer handles JSON bodies only,
        /// not raw bytes.
        /// </summary>
        public T Deserialize<T>(RestResponse response)
        {
            var serializer = InitialiseSerializer();

            using (var stringReader = new StringReader(response.Content))
            {
                using (JsonTextReader jsonTextReader = new JsonTextReader(stringReader))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds a new serializer for every call. NullValueHandling.Ignore drops null properties
        /// from output and skips null tokens on input, and StringEnumConverter reads and writes
        /// enums by name.
        /// </summary>
        private JsonSerializer InitialiseSerializer()
        {
            var serializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            serializer.Converters.Add(new StringEnumConverter());

            return serializer;
        }

        /// <summary>
        /// Serialises the parameter's value, as used for body parameters.
        /// </summary>
        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }
    }
}
