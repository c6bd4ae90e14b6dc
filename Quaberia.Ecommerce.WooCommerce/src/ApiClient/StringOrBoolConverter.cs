/*
 * A Json.NET converter for string members whose text may be sent as a boolean. On write, "true"
 * and "false" in any casing are emitted as JSON booleans and all other text as a string; on read,
 * the work is handed back to the serializer.
 */
using System;
using System.Linq;
using RestSharp.Serializers;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient
{
	/// <summary>It occurs frequently with this API that the result of a simple field is sometimes a boolean and other times a string.
	/// This converter handles this conversion.</summary>
	public class StringOrBoolConverter : JsonConverter
	{
		/// <summary>Determines whether this instance can convert the specified object type.</summary>
		/// <param name="objectType">Type of the object.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanConvert(Type objectType)
		{
			// Only string-typed members are claimed, so bool and other members are handled by
			// Json.NET as usual.
			return objectType == typeof(string);
		}

		/// <summary>Reads the JSON representation of the object.</summary>
		/// <param name="reader">The <see cref="T:Newtonsoft.Json.JsonReader"/> to read from.</param>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="existingValue">The existing value of object being read.</param>
		/// <param name="serializer">The calling serializer.</param>
		/// <returns>The object value.</returns>
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// Reading does no mapping of its own and asks the calling serializer to produce the
			// declared type.
			return serializer.Deserialize(reader, objectType);
		}

		/// <summary>Writes the JSON representation of the object.</summary>
		/// <param name="writer">The <see cref="T:Newtonsoft.Json.JsonWriter"/> to write to.</param>
		/// <param name="value">The value.</param>
		/// <param name="serializer">The calling serializer.</param>
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			string sValue = (string)value;
			// Comparison goes through ToLower, so "True" and "FALSE" become true and false, while
			// "yes" or "1" stay strings.
			if (sValue.ToLower() == "true")
			{
				writer.WriteValue(true);
			}
			else if (sValue.ToLower() == "false")
			{
				writer.WriteValue(false);
			}
			else
			{
				writer.WriteValue(sValue);
			}
		}
	}
}
