// mostly from https://github.com/restsharp/RestSharp/discussions/1324

using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Installed on the client through UseSerializer, so Json.NET, with null values ignored, both
    /// writes request bodies and reads response bodies.
    /// </summary>
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;
        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public RestSharp.DataFormat DataFormat { get; } = RestSharp.DataFormat.Json;
        public string ContentType { get; set; } = "application/json";

        public string[] AcceptedContentTypes { get; } =
        {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript"
        };

        /// <summary>
        /// Compares by ordinal equality, so "Application/JSON" or "application/json; charset=utf-8"
        /// would not match any accepted entry as given.
        /// </summary>
        public bool IsSupportedContentType(string contentType) =>
            AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));

        public string Serialize(object obj)
        {
            // Null properties are omitted, so an object whose Id is null serializes with no id key
            // at all.
            JsonSerializer serializer = new JsonSerializer() { NullValueHandling = NullValueHandling.Ignore };
            using var stringWriter = new StringWriter();
            using var jsonTextWriter = new JsonTextWriter(stringWriter);

            serializer.Serialize(jsonTextWriter, obj);

            return stringWriter.ToString();
        }
        public string Serialize(Parameter parameter) => Serialize(parameter.Value);

        public T Deserialize<T>(RestResponse response)
        {
            JsonSerializer serializer = new JsonSerializer() { NullValueHandling = NullValueHandling.Ignore };

            // Reads the whole response body into Json.NET. In this client, Execute has already
            // rejected error statuses before this is reached.
            using var stringReader = new StringReader(response.Content);
            using var jsonTextReader = new JsonTextReader(stringReader);

            return serializer.Deserialize<T>(jsonTextReader);
        }
    }
}
