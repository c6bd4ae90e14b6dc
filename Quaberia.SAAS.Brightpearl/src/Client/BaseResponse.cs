namespace Quaberia.SAAS.Brightpearl.Client
{
	using System;
	using System.Globalization;
	using Newtonsoft.Json;

	/// <summary>
	/// Envelope of every service reply: the result stands under "response"
	/// </summary>
	public class BaseResponse<T>
	{
		public T response { get; set; }
	}

	/// <summary>
	/// Writes decimals in the invariant culture, as plain JSON numbers
	/// </summary>
	public class DecimalJsonConverter : JsonConverter
	{
		public override bool CanRead => false;

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(decimal) || objectType == typeof(decimal?);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteRawValue(((decimal)value).ToString(CultureInfo.InvariantCulture));
		}
	}
}
