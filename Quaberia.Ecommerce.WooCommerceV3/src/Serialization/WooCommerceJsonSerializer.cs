/*
 * Serves as RestSharp's JSON serializer for both requests and responses. Requests are written with
 * Json.NET and null properties are dropped. A response may be wrapped in a one-key object named by
 * a JsonRoot attribute on the target type, and Deserialize strips that wrapper before reading.
 * Parse errors go through HandleDeserializationError, which logs them and, for meta fields or
 * whenever logging is available, marks them handled so the rest of the response is still read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;
using Quaberia.Core;

namespace Quaberia.Ecommerce.WooCommerceV3.Serialization
{
    public class JsonRootAttribute : Attribute
    {
        public string RootName { get; set; }

        public JsonRootAttribute(string root)
        {
            RootName = root;
        }
    }
    
    public class WooCommerceJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat { get; }

        /// <summary>
        /// IsSupportedContentType compares by exact ordinal equality, so a value carrying
        /// parameters such as a charset suffix does not match any entry.
        /// </summary>
        public string[] AcceptedContentTypes { get; } = new string[] { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public string ContentType { get; set; }

        public WooCommerceJsonSerializer()
        {
            ContentType = "application/json";
        }

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            string root = GetJsonRootName(obj.GetType());

            JsonSerializer serializer = new JsonSerializer()
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            using (StringWriter stringWriter = new StringWriter())
            using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
            {
                serializer.Serialize(jsonWriter, obj);

                return stringWriter.ToString();
            }
        }

        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(RestResponse response)
        {
            string json = response.Content;

            string root = GetJsonRootName(typeof(T));

            if (!string.IsNullOrEmpty(root))
            {
                // Example: root "order" gives the 9-character prefix {"order":, so
                // {"order":{"id":1}} is cut to {"id":1}; any other layout, such as a space after
                // the colon, is parsed as is.
                string expectedStart = "{\"" + root + "\":";

                if (json.StartsWith(expectedStart) && json.EndsWith("}"))
                {
                    json = json.Substring(expectedStart.Length, json.Length - expectedStart.Length - 1);
                }
            }

            JsonSerializer serializer = new JsonSerializer();
            // The handler must be attached before Deserialize so that field-level failures reach
            // it instead of aborting the read.
            serializer.Error += HandleDeserializationError;
            serializer.NullValueHandling = NullValueHandling.Ignore;

            using (StringReader sr = new StringReader(json))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {
                return serializer.Deserialize<T>(reader);
            }
        }


        /// <summary>
        /// Reads only the attribute declared on the type itself, not on base types, and returns
        /// null when there is none.
        /// </summary>
        public static string GetJsonRootName(Type type)
        {
            var attributes = type.GetCustomAttributes(typeof(JsonRootAttribute), false);
            string root = null;
            if (attributes.Length > 0)
            {
                root = (attributes[0] as JsonRootAttribute).RootName;
            }

            return root;
        }

        public void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs errorArgs)
        {
            errorArgs.ErrorContext.Handled = false;

            // Example: the path meta_data[0].value splits into meta_data[0] and value; the
            // second-to-last segment contains "meta", so the error is logged at debug level and
            // skipped.
            if (errorArgs.ErrorContext.Path.Contains("."))
            {
                string[] paths = errorArgs.ErrorContext.Path.Split('.');
                if (paths.Length > 1 && paths[paths.Length - 2].Contains("meta"))
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Debug($"Failed to parse the meta data field {paths[paths.Length - 2]}: {errorArgs.ErrorContext.Error.Message}", Core.Objects.LogLevelEnum.Task);
                    }
                    errorArgs.ErrorContext.Handled = true;
                }
            }

            // If logging is unavailable, Handled stays false and Json.NET rethrows the error,
            // ending deserialization.
            if (!errorArgs.ErrorContext.Handled
                && RunTime.CanLog)
            {
                RunTime.ActiveWorkflow.Log.Warning($"Failed to parse the value returned by the API for the {errorArgs.ErrorContext.Path} field: {errorArgs.ErrorContext.Error.Message}");
                errorArgs.ErrorContext.Handled = true;
            }
        }
    }
}
