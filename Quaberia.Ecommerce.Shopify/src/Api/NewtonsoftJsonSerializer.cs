using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Implements the <see cref="RestSharp.Serializers.IRestSerializer" />
    /// </summary>
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        #region Public Properties

        /// <summary>
        /// Gets the serializer for the request.
        /// </summary>
        /// <value>
        /// The serializer.
        /// </value>
        public ISerializer Serializer => this;

        /// <summary>
        /// Gets the deserializer for the response.
        /// </summary>
        /// <value>
        /// The deserializer.
        /// </value>
        public IDeserializer Deserializer => this;

        /// <summary>
        /// Gets a value indicating whether [supports content type].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports content type]; otherwise, <c>false</c>.
        /// </value>
        public SupportsContentType SupportsContentType => IsSupportedContentType;

        /// <summary>
        /// Gets the data format.
        /// </summary>
        /// <value>
        /// The data format.
        /// </value>
        public DataFormat DataFormat { get; }

        #endregion Public Properties

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets the accepted content types.
        /// </summary>
        /// <value>
        /// The accepted content types.
        /// </value>
        public string[] AcceptedContentTypes { get; } =
        {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="NewtonsoftJsonSerializer" /> class.
        /// </summary>
        public NewtonsoftJsonSerializer()
        {
            // This fixes the content type that requests are sent with. Accepted response types are
            // listed separately in AcceptedContentTypes.
            ContentType = "application/json";
        }

        /// <summary>
        /// Determines whether [is supported content type] [the specified content type].
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <returns>
        ///   <c>true</c> if [is supported content type] [the specified content type]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSupportedContentType(string contentType)
        {
            // The match is exact and case-sensitive, so "application/json; charset=utf-8" or
            // "*+json" given literally by a response is treated differently from a bare
            // "application/json". The "*+json" entry only matches that exact string, not a
            // pattern.
            return AcceptedContentTypes.Any(c => c.Equals(contentType, System.StringComparison.Ordinal));
        }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public string Serialize(object obj)
        {
            // A new serializer is built on every call, so no serializer state is shared between
            // requests.
            var serializer = InitialiseSerializer();

            using (var stringWriter = new StringWriter())
            using (var jsonTextWriter = new JsonTextWriter(stringWriter))
            {
                // Null properties are left out of the body, so an update cannot clear a field by
                // setting it to null. The field is simply not sent.
                serializer.Serialize(jsonTextWriter, obj);

                // The string is read after Serialize returns, and the writer is still open at that
                // point.
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Serializes the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        /// <summary>
        /// Deserializes the specified response.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        public T Deserialize<T>(RestResponse response)
        {
            // Null values and string enums are handled the same way on reading as on writing, so
            // enum values round-trip as their names.
            var serializer = InitialiseSerializer();

            using (var stringReader = new StringReader(response.Content))
            using (var jsonTextReader = new JsonTextReader(stringReader))
            {
                // Null or empty content yields the default of T instead of an exception from the
                // reader.
                return serializer.Deserialize<T>(jsonTextReader);
            }
        }

        private JsonSerializer InitialiseSerializer()
        {
            // Ignoring nulls also means missing JSON members leave properties at their initialised
            // defaults when reading.
            var serializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore
            };
    
            // Enums are written as their names rather than as numbers. On reading, a name that the
            // enum does not define throws.
            serializer.Converters.Add(new StringEnumConverter());

            return serializer;
        }
    }
}
