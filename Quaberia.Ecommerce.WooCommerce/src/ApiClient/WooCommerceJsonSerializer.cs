/*
 * Turns request bodies into JSON and API responses back into objects with Newtonsoft.Json, and
 * serves RestSharp as both serializer and deserializer. When a type has a JsonRootAttribute,
 * Serialize wraps its JSON in an object keyed by that root name and Deserialize strips the same
 * wrapper before parsing; both get the name from GetJsonRootName. Null properties are left out of
 * the output. Parse errors go to HandleDeserializationError, which logs them and suppresses them
 * where it can.
 */
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Serializers;
using System.IO;
using Quaberia.Core.Objects;
using System;
using System.Linq;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient
{
	public class WooCommerceJsonSerializer : IRestSerializer, ISerializer, IDeserializer
	{
		public ISerializer Serializer => this;
		public IDeserializer Deserializer => this;
		public RestSharp.Serializers.SupportsContentType SupportsContentType
		{
			get
			{
				return IsSupportedContentType;
			}
		}

		public string ContentType { get; set; }

		public string[] AcceptedContentTypes { get; } =
							  { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

		public DataFormat DataFormat { get; } = DataFormat.Json;

		/// <summary>
		/// Exact, case-sensitive whole-string match against AcceptedContentTypes; no wildcard or
		/// media-type parameter parsing is done.
		/// </summary>
		public bool IsSupportedContentType(string contentType)
		{
			return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
		}

		public WooCommerceJsonSerializer()
		{
			ContentType = "application/json";
		}

		public string Serialize(object obj)
		{
			string rootName = GetJsonRootName(obj.GetType());

			Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
			serializer.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;

			using (StringWriter stringWriter = new StringWriter())
			{
				using (var jsonTextWriter = new Newtonsoft.Json.JsonTextWriter(stringWriter))
				{
					serializer.Serialize(jsonTextWriter, obj);
					// Root name "product" and body {"id":1} give {"product":{"id":1}}.
					if (!string.IsNullOrEmpty(rootName))
					{
						return "{\"" + rootName + "\":" + stringWriter.ToString() + "}";
					}
					else
					{
						return stringWriter.ToString();
					}
				}
			}
		}

		public string Serialize(Parameter parameter)
		{
			return Serialize(parameter.Value);
		}

		public T Deserialize<T>(RestResponse response)
		{
			string rootName = GetJsonRootName(typeof(T));

			string content = response.Content;
			if (!string.IsNullOrEmpty(rootName))
			{
				string listStart = "{\"" + rootName + "\":";
				// Unwrapping happens only when the content begins exactly with the quoted root key
				// and colon, with no whitespace; otherwise the text is parsed as is. Example:
				// {"product":{"id":1}} becomes {"id":1} by dropping the prefix and the final
				// brace.
				if (content.StartsWith(listStart) && content.EndsWith("}"))
				{
					content = content.Substring(listStart.Length, content.Length - listStart.Length - 1);
				}
			}

			Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
			// Without this handler, Newtonsoft throws on the first value it cannot convert.
			serializer.Error += HandleDeserializationError;
			serializer.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;

			using (StringReader stringReader = new StringReader(content))
			{
				using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(stringReader))
				{
					return serializer.Deserialize<T>(jsonTextReader);
				}
			}
		}

		public static string GetJsonRootName(Type type)
		{
			// Only attributes declared directly on the type count, since inherit is false; the
			// first one wins, and null means no wrapping.
			object[] attributes = type.GetCustomAttributes(typeof(JsonRootAttribute), false);
			string jsonRootName = null;
			if (attributes.Length > 0)
			{
				jsonRootName = (attributes[0] as JsonRootAttribute).RootName;
			}
			return jsonRootName;
		}

		/// <summary>Handles the deserialization error.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="errorArgs">The <see cref="Newtonsoft.Json.Serialization.ErrorEventArgs"/> instance containing the event data.</param>
		public void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs errorArgs)
		{
			// Start with the error marked as not handled
			errorArgs.ErrorContext.Handled = false;

			// Determine if this was an error in mapping a Meta value
			if (errorArgs.ErrorContext.Path.Contains("."))
			{
				string[] pathParts = errorArgs.ErrorContext.Path.Split('.');
				// Example: the path "meta_data[0].value" splits into "meta_data[0]" and "value";
				// the segment before the last contains "meta", so the error is logged at debug
				// level and skipped.
				if (pathParts.Length > 1 && pathParts[pathParts.Length - 2].Contains("meta"))
				{
					if(Core.RunTime.CanLog) Core.RunTime.ActiveWorkflow.Log.Debug(string.Format("Failed to parse the meta data field {0}: {1}", pathParts[pathParts.Length - 2], errorArgs.ErrorContext.Error.Message), LogLevelEnum.Task);
					errorArgs.ErrorContext.Handled = true;
				}
			}

			// Other errors are suppressed only when logging is available; if it is not, Handled
			// stays false and Newtonsoft throws the exception out of Deserialize.
			if (!errorArgs.ErrorContext.Handled)
			{
				if (Core.RunTime.CanLog)
				{
					Core.RunTime.ActiveWorkflow.Log.Warning(string.Format("Failed to parse the value returned by the API for the {0} field: {1}", errorArgs.ErrorContext.Path, errorArgs.ErrorContext.Error.Message));

					// Mark the error as handled
					errorArgs.ErrorContext.Handled = true;
				}
			}
		}
	}
}
