/*
 * Lets a JSON field that may hold either one item or an array be read into, and written back from,
 * an ArrayOrSingle<T>. ReadJson loads the whole token, always stores its items as a list and
 * records in IsArray whether an array arrived. WriteJson uses that flag, or a count above one, to
 * choose between writing the list as an array and writing the lone item bare through WriteValue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.DPD.APIClient.Objects;

namespace Quaberia.SAAS.DPD.APIClient
{
    public class ArrayOrSingleConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ArrayOrSingle<T>);
        }

        public override bool CanRead => true;

        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            var result = new ArrayOrSingle<T>();

            if (token.Type == JTokenType.Array)
            {
                result.IsArray = true;
                result.Values = token.ToObject<List<T>>();
            }
            else
            {
                result.IsArray = false;
                // Anything that is not an array, including a JSON null, becomes a one-item list
                // with IsArray false; with a reference type T a null token yields a list holding
                // null, which readers must check for.
                result.Values = new List<T>() { token.ToObject<T>() };
            }

            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is ArrayOrSingle<T> values)
            {
                // Example: Values [a] with IsArray false is written as a bare a, while Values [a,
                // b] is written as an array even when IsArray is false, since two items cannot be
                // written bare.
                if (values.IsArray || values.Values?.Count > 1)
                {
                    var type = value.GetType();

                    if (type.IsValueType || type == typeof(string))
                    {
                        // DO NOT SERIALIZE. OTHERWISE IT WILL ADD A PROPERTY NAMED VALUE AROUND THE OBJECT
                        writer.WriteValue(value);
                    }
                    else
                    {
                        serializer.Serialize(writer, values.Values);
                    }
                }
                else
                {
                    if (values != null && values.Values != null)
                    {
                        var valueInObject = values.Values.FirstOrDefault();
                        // An empty list gives default(T) here, which is null and written as JSON
                        // null for a reference type.
                        WriteValue(writer, valueInObject, serializer);
                    }
                }
            }
        }

        void WriteValue<TValue>(JsonWriter writer, TValue value, JsonSerializer serializer)
        {
            if (value != null)
            {
                var type = value.GetType();

                if (type.IsValueType || type == typeof(string))
                {
                    // DO NOT SERIALIZE. OTHERWISE IT WILL ADD A PROPERTY NAMED VALUE AROUND THE OBJECT
                    writer.WriteValue(value);
                }
                else
                {
                    serializer.Serialize(writer, value, type);
                }
            }
            else
            {
                writer.WriteNull();
            }
        }
    }
}
