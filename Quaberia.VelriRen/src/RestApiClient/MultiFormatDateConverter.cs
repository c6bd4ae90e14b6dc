using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.RestApiClient
{
    /// <summary>
    /// Reads dates written in any of the listed formats (tried in order, then the general
    /// parser); writing is left to the serializer's own date format.
    /// </summary>
    public class MultiFormatDateConverter : JsonConverter
    {
        public List<string> DateTimeFormats { get; } = new List<string>();

        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonToken.Date)
            {
                return (DateTime)reader.Value;
            }

            var text = reader.Value?.ToString();

            if (string.IsNullOrEmpty(text))
            {
                return objectType == typeof(DateTime?) ? (object)null : default(DateTime);
            }

            DateTime result;

            foreach (var format in DateTimeFormats)
            {
                if (DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result))
                {
                    return result;
                }
            }

            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
