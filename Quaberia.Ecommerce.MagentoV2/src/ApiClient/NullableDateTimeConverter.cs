using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    /// <summary>
    /// Converts a string to a nullable date time type.
    /// </summary>
    public class NullableDateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // this converter can only conver string values to datetime?
            return objectType == typeof(DateTime)
              || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Expects a string token, so a JSON number fails the cast. A JSON null gives a null
            // string, and TryParse then fails and returns null.
            var date = (string)JToken.Load(reader);

            // Uses the current culture. Text that does not parse becomes null, even for a
            // non-nullable DateTime.
            if (DateTime.TryParse(date, out DateTime result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Writes the value unchanged, letting the JsonWriter format the date.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }
    }
}
