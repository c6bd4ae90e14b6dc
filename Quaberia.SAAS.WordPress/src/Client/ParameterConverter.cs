/*
 * Reads JSON that is either an array of strings or an object of string pairs into one string
 * dictionary, so callers always get the same shape back. It only reads: CanWrite is false and
 * WriteJson throws.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.WordPress.Client
{
    public class ParameterConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Returns true for every type, so anything this converter is attached to is read
            // through ReadJson.
            return true;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            SerializableDictionary<string, string> dict = null;
            // An array becomes one-based position keys: ["a","b"] gives "1"→"a" and "2"→"b".
            if (reader.TokenType == JsonToken.StartArray)
            {
                List<string> values = serializer.Deserialize<List<string>>(reader);
                dict = new SerializableDictionary<string, string>();
                for (int i = 0; i < values.Count; i++)
                {
                    dict.Add((i + 1).ToString(), values[i]);
                }
            }
            else
            {
                // Any other token, such as an object, is read directly as a string-to-string
                // dictionary.
                dict = serializer.Deserialize<SerializableDictionary<string, string>>(reader);
            }
            return dict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
