/*
 * Plugs Newtonsoft.Json into RestSharp as both serializer and deserializer, returning itself for
 * both roles. It writes objects as indented JSON text and reads response bodies back into typed
 * objects. A single JsonSerializer instance is kept for the object's lifetime and used in both
 * directions.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System.IO;
using System.Linq;

namespace Quaberia.SAAS.Quikflw.Client
{
    public class QuikflwJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        private readonly JsonSerializer _serializer;

        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;
        /// <summary>
        /// Matching is an exact ordinal comparison against AcceptedContentTypes, so an entry like
        /// *+json is compared as literal text, not as a pattern.
        /// </summary>
        public SupportsContentType SupportsContentType => x => IsSupportedContentType(x);
        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        public string[] AcceptedContentTypes { get; } =
        {
            "application/json", "text/json", "text/x-json", "text/javascript", "*+json"
        };

        public QuikflwJsonSerializer()
        {
            ContentType = "application/json";
            _serializer = new JsonSerializer();
        }

        /// <summary>
        /// Lets callers supply a preconfigured JsonSerializer whose settings then govern both
        /// output and parsing.
        /// </summary>
        public QuikflwJsonSerializer(JsonSerializer serializer)
        {
            ContentType = "application/json";
            _serializer = serializer;
        }

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType));
        }

        public string Serialize(object obj)
        {
            using (StringWriter stringWriter = new StringWriter())
            using (JsonTextWriter jsonTextWriter = new JsonTextWriter(stringWriter))
            {
                jsonTextWriter.Formatting = Formatting.Indented;
                jsonTextWriter.QuoteChar = '"';

                _serializer.Serialize(jsonTextWriter, obj);

                return stringWriter.ToString();
            }
        }

        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        /// <summary>
        /// Parses response.Content as JSON into T. Before parsing it sets Ignore on the shared
        /// instance, so JSON properties with no matching member on T are skipped instead of raising
        /// an error, and the setting stays in force for later calls.
        /// </summary>
        public T Deserialize<T>(RestSharp.RestResponse response)
        {
            var result = default(T);

            // Missing JSON Properties are handled by the Request Object Properties
            _serializer.MissingMemberHandling = MissingMemberHandling.Ignore;

            using (var reader = new StringReader(response.Content))
            using (JsonTextReader jsonTextReader = new JsonTextReader(reader))
            {
                result = _serializer.Deserialize<T>(jsonTextReader);
            }

            return result;
        }
    }
}
