/*
 * Lets RestSharp write request bodies and read responses with Newtonsoft.Json. The class acts as
 * its own serializer and deserializer, and each call builds a new JsonSerializer that omits nulls
 * and writes enums by name.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.CRM.HubSpot.Api;

public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
{
	public string[] AcceptedContentTypes { get; } = new[]
	{
		"application/json",
		"text/json",
		"text/x-json",
		"text/javascript",
		"*+json"
	};

	public NewtonsoftJsonSerializer()
	{
		ContentType = "application/json";
	}

	public ISerializer Serializer => this;

	public IDeserializer Deserializer => this;

	public SupportsContentType SupportsContentType => IsSupportedContentType;

	public DataFormat DataFormat { get; }

	public string? ContentType { get; set; }

	/// <summary>
	/// Compares with exact, case-sensitive string equality, so '*+json' matches only that literal
	/// text and is not treated as a pattern.
	/// </summary>
	public bool IsSupportedContentType(string contentType)
	=> AcceptedContentTypes
		.Any(c => c.Equals(contentType, StringComparison.Ordinal));

	public string Serialize(object obj)
	{
		var serializer = InitialiseSerializer();
		using var stringWriter = new StringWriter();
		using JsonWriter jsonWriter = new JsonTextWriter(stringWriter);
		serializer.Serialize(jsonWriter, obj);
		return stringWriter.ToString();
	}

	public T? Deserialize<T>(RestResponse response)
	{
		var serializer = InitialiseSerializer();
		using (var sr = new StringReader(response.Content))
		using (var reader = new JsonTextReader(sr))
			return serializer.Deserialize<T>(reader);
	}

	private JsonSerializer InitialiseSerializer()
	{
		// Ignoring nulls keeps unset optional fields out of every request body.
		return new JsonSerializer()
		{
			NullValueHandling = NullValueHandling.Ignore,
			Converters =
			{
				new StringEnumConverter()		//If we don't add this, any attempt to serialize an Enum array/list will throw a "Value was either too large or too small for an Int32"
			},
		};
	}


	public string Serialize(Parameter parameter) => Serialize(parameter.Value);
}
