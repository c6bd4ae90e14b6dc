/*
 * A Json.NET-based RestSharp serializer that BlueparkClient uses for request and response bodies.
 * One JsonSerializer instance handles both directions, so its null handling applies to reading and
 * writing alike.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.Bluepark.API
{
	public class BlueparkJsonSerializer : IRestSerializer, ISerializer, IDeserializer
	{
		private readonly JsonSerializer _serializer;
		public string ContentType { get; set; } = "application/json";


		public string[] AcceptedContentTypes { get; } = {
			"application/json",
			"text/json",
			"text/x-json",
			"text/javascript",
			"*+json"
		};

		public BlueparkJsonSerializer()
		{
			// By default, null properties are dropped from outgoing JSON and JSON nulls are
			// ignored on read, so unset model values are not sent.
			_serializer = new JsonSerializer
			{
				NullValueHandling = NullValueHandling.Ignore
			};
		}

		public BlueparkJsonSerializer(NullValueHandling nullValueHandling)
		{
			_serializer = new JsonSerializer
			{
				NullValueHandling = nullValueHandling
			};
		}

		public IDeserializer Deserializer => this;
		public ISerializer Serializer => this;

		public DataFormat DataFormat { get; }
		public SupportsContentType SupportsContentType => IsSupportedContentType;

		/// <summary>
		/// Uses an exact, case-sensitive match against AcceptedContentTypes.
		/// </summary>
		private bool IsSupportedContentType(string contentType) => AcceptedContentTypes.Any(c => c.Equals(contentType));

		public T Deserialize<T>(RestResponse response)
		{
			// Reads response.Content as text. A null Content makes StringReader throw
			// ArgumentNullException.
			using (var stream = new StringReader(response.Content))
			using (var jsonTextReader = new JsonTextReader(stream))
			{
				try
				{
					return _serializer.Deserialize<T>(jsonTextReader);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
		}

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
		/// Serializes only the parameter's Value, not its name.
		/// </summary>
		public string Serialize(Parameter parameter)
		{
			return Serialize(parameter.Value);
		}
	}
}
