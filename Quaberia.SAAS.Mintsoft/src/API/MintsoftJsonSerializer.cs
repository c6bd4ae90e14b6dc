/*
 * Reads and writes JSON with Newtonsoft.Json for RestSharp. One object serves as serializer,
 * deserializer and content-type check. Each call builds a new JsonSerializer that drops null
 * values. TypeNameHandling is applied only when the constructor was given one. Deserialize reads
 * the response body as UTF-8 text, so Content must be non-null.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

namespace Quaberia.SAAS.Mintsoft.API;

public class MintsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
{
    public string[] AcceptedContentTypes { get; } = {
        "application/json", 
        "text/json", 
        "text/x-json", 
        "text/javascript", 
        "*+json"
    };

    /// <summary>
    /// Null leaves Newtonsoft's default type-name handling unchanged.
    /// </summary>
    private readonly TypeNameHandling? _typeNameHandling;

    public MintsoftJsonSerializer() {}

    public MintsoftJsonSerializer(TypeNameHandling typeNameHandling) {
        _typeNameHandling = typeNameHandling;
    }

    /// <summary>
    /// Both properties return this instance, so RestSharp uses one object for both directions.
    /// </summary>
    public ISerializer Serializer => this;

    public IDeserializer Deserializer => this;

    public string ContentType { get; set; } = "application/json";

    public SupportsContentType SupportsContentType => IsSupportedContentType;

    public DataFormat DataFormat { get; }

    /// <summary>
    /// Exact ordinal match against the list: "application/json" matches, but "Application/JSON" or
    /// a value with a charset suffix does not.
    /// </summary>
    public bool IsSupportedContentType(string contentType) 
        => AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));

    public T Deserialize<T>(RestResponse response) 
    {
        var javaScriptSerializer = new JsonSerializer
        {
            NullValueHandling = NullValueHandling.Ignore,
        };

        if (_typeNameHandling.HasValue)
        {
            javaScriptSerializer.TypeNameHandling = _typeNameHandling.Value;
        }

        using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(response.Content)))
        using (var reader = new StreamReader(stream))
        using (var jsonReader = new JsonTextReader(reader))
        {
            return javaScriptSerializer.Deserialize<T>(jsonReader);
        }
    }

    public string Serialize(object obj)
    {
        var javaScriptSerializer = new JsonSerializer
        {
            NullValueHandling = NullValueHandling.Ignore,
        };

        if (_typeNameHandling.HasValue)
        {
            javaScriptSerializer.TypeNameHandling = _typeNameHandling.Value;
        }

        using (var stringWriter = new StringWriter())
        using (var jsonTextWriter = new JsonTextWriter(stringWriter))
        {
            javaScriptSerializer.Serialize(jsonTextWriter, obj);

            return stringWriter.ToString();
        }
    }

    public string Serialize(Parameter parameter)
    {
        // A parameter is serialized through its Value, with the same null and type-name settings.
        return Serialize(parameter.Value);
    }
}
