/*
 * JSON serializer plugged into RestSharp. One instance serves as both serializer and deserializer,
 * backed by a single Json.NET JsonSerializer that skips null values when writing. Request bodies
 * are produced from a parameter's value or from any object as a string. Responses are parsed from
 * the response content, which is re-encoded as UTF-8 text.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.StoreFeeder.API
{
	/// <summary>
	/// JSON Serializer
	/// </summary>
	public class StoreFeederJsonSerializer : IRestSerializer, ISerializer, IDeserializer
	{
		public string[] AcceptedContentTypes { get; } = new[]
			{
				"application/json", "text/json", "text/x-json", "text/javascript", "*+json"
			};

		public string ContentType { get; set; }
		private readonly JsonSerializer _serializer;

		public StoreFeederJsonSerializer()
		{
			ContentType = "application/json";
			// Shared by every call. NullValueHandling.Ignore drops null properties on write, so
			// unset nullable properties are left out of request bodies even when they have no
			// ShouldSerialize method.
			_serializer = new JsonSerializer
			{
                
				NullValueHandling = NullValueHandling.Ignore
            };
		}

		public ISerializer Serializer
		{
			get
			{
				return this;
			}
		}
		public IDeserializer Deserializer
		{
			get
			{
				return this;
			}
		}

		public SupportsContentType SupportsContentType
		{
			get
			{
				return IsSupportedContentType;
			}
		}

		/// <summary>
		/// Never assigned, so it keeps the default value of the DataFormat enum.
		/// </summary>
		public DataFormat DataFormat { get; }

		public bool IsSupportedContentType(string contentType)
		{
			// Matching is exact and case-sensitive. "application/json; charset=utf-8" and
			// "Application/JSON" are not accepted, and "*+json" matches only that literal string.
			return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
		}

		public T Deserialize<T>(RestResponse response)
		{
			var result = default(T);
			// The content string is turned into UTF-8 bytes and streamed through the Json.NET
			// reader. A null Content makes GetBytes throw before any parsing starts.
			using (var stringReader = new MemoryStream(Encoding.UTF8.GetBytes(response.Content)))
			{
				using (var streamReader = new StreamReader(stringReader))
				{
					using (var jsonReader = new JsonTextReader(streamReader))
					{
						result = _serializer.Deserialize<T>(jsonReader);
					}
				}
			}

			return result;
		}

		public string Serialize(Parameter parameter)
		{
			return Serialize(parameter.Value);
		}

		public string Serialize(object obj)
		{
            using (var stringWriter = new StringWriter())
            {
                using (var jsonWriter = new JsonTextWriter(stringWriter))
                {
                    _serializer.Serialize(jsonWriter, obj);

                    return stringWriter.ToString();
                }
            }
		}
	}
}
