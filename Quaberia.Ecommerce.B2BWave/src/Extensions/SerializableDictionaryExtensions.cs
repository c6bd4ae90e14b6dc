/*
 * Turns a dictionary of raw JSON tokens into CustomField entries and drops the values that carry
 * nothing: objects without properties, empty arrays and scalars whose text is empty. A null
 * dictionary gives null, not an empty one.
 */
using System;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Extensions
{
    public static class SerializableDictionaryExtensions
    {
        public static Core.Objects.SerializableDictionary<string, CustomField> ConvertToCustomField(this Core.Objects.SerializableDictionary<string, Newtonsoft.Json.Linq.JToken> input)
        {
            if (input == null)
                return null;

            Core.Objects.SerializableDictionary<string, CustomField> result = new Core.Objects.SerializableDictionary<string, CustomField>();

            foreach (var kv in input)
            {
                // Example: { "a": {}, "b": [], "c": "", "d": 5 } keeps only "d", and each kept
                // entry wraps the original token.
                switch(kv.Value.Type)
                {
                    case Newtonsoft.Json.Linq.JTokenType.Object:
                        var objectValue = (Newtonsoft.Json.Linq.JObject)kv.Value;
                        if (objectValue.HasValues)
                        {
                            result.Add(kv.Key, new CustomField(kv.Value));
                        }
                        break;
                    case Newtonsoft.Json.Linq.JTokenType.Array:
                        var arrayValue = (Newtonsoft.Json.Linq.JArray)kv.Value;
                        if (arrayValue != null && arrayValue.Count > 0)
                        {
                            result.Add(kv.Key, new CustomField(kv.Value));
                        }
                        break;
                    default:
                        // Scalars are judged by their text form, so 0 or false still counts as a
                        // value and is kept.
                        var stringValue = kv.Value.ToString();
                        if (!string.IsNullOrEmpty(stringValue))
                        {
                            result.Add(kv.Key, new CustomField(kv.Value));
                        }
                        break;
                }                
            }

            return result;
        }
    }
}
