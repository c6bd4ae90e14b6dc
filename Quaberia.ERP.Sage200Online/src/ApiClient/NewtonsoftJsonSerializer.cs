/*
 * Adapts Newtonsoft.Json to RestSharp, and one instance does both jobs because the Serializer and
 * Deserializer properties return the object itself. Request bodies are written with null members
 * left out, and responses are read back from their text content.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.ERP.Sage200Online.ApiClient
{
	public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
	{
		public ISerializer Serializer => this;

		public IDeserializer Deserializer => this;

		public SupportsContentType SupportsContentType => IsSupportedContentType;

		public DataFormat DataFormat { get; } = DataFormat.Json;

		public string[] AcceptedContentTypes { get; } = { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

		public string ContentType { get; set; } = "application/json";

		/// <summary>
		/// Matching is exact and case-sensitive, so "application/json; charset=utf-8" finds no
		/// entry, and "*+json" matches only that literal text.
		/// </summary>
		public bool IsSupportedContentType(string contentType) => AcceptedContentTypes.Any(c => c.Equals(contentType, System.StringComparison.Ordinal));

		public string Serialize(object obj) => JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

		public string Serialize(Parameter parameter) => Serialize(parameter.Value);

		public T? Deserialize<T>(RestResponse response)
		{
			var jsonSerialiser = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };

			using (var stringReader = new StringReader(response.Content))
			using (var jsonReader = new JsonTextReader(stringReader))
			{
				// JSON nulls are skipped, so those members keep their default values.
				return jsonSerialiser.Deserialize<T>(jsonReader);
			}
		}
	}
}
