/*
 * Maps a string property to a JSON value of another type. Reading turns any scalar token into a
 * lowercase string. Writing converts the string to SerializeType when that type's TypeConverter
 * accepts it, and otherwise writes the value unchanged.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.WooCommerceV3.Serialization
{
    internal class SerializeStringAsDifferentTypeJsonConverter<SerializeType> : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType != JsonToken.StartObject && reader.Value != null)
            {
                // Example: a JSON true arrives as bool True and is stored as "true"; null tokens
                // and objects fall through to existingValue.
                return reader.Value.ToString().ToLower();
            }

            return existingValue;
        }


        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(SerializeType));

            // With SerializeType bool, the string "true" is valid, so it is written as JSON true
            // rather than "true".
            if (converter.IsValid(value))
            {
                serializer.Serialize(writer, converter.ConvertFrom(value));
            }
            else
            {
                serializer.Serialize(writer, value);
            }
        }
    }
}
