/*
 * A Newtonsoft.Json converter that writes subclasses of the AdditionalData Object type as one JSON
 * object. The declared members come first, written by a plain serializer that drops nulls, and the
 * named entries held in the object's Data list follow. AppendToJSONString and OutputObjectValues
 * call each other to walk Data recursively, turning each value into a member, each Array into a
 * JSON array and each Object into a nested object. Reading is not supported.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Array = Quaberia.VelriRen.Objects.Rest.AdditionalData.Array;
using Object = Quaberia.VelriRen.Objects.Rest.AdditionalData.Object;

namespace Quaberia.VelriRen.RestApiClient
{
    class AdditionalDataConverter : JsonConverter
    {
        public AdditionalDataConverter()
        {
        }

        public override bool CanConvert(Type objectType)
        {
            // IsSubclassOf is false for Object itself, so only derived types use this converter; a
            // value whose runtime type is exactly Object goes to the normal serializer.
            return objectType.IsSubclassOf(typeof(Object));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Any read throws; NewtonsoftJsonSerializer registers this converter only in
            // Serialize, never in Deserialize.
            throw new NotSupportedException("Reading additional data is not supported by this converter.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string json;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (JsonWriter internalWriter = new JsonTextWriter(stringWriter))
                {
                    // A fresh serializer with no converters writes the declared members; using the
                    // outer serializer would hand this same value back to WriteJson. The outer
                    // serializer's enum and date settings don't apply here.
                    var regularSerializer = new JsonSerializer();
                    regularSerializer.NullValueHandling = NullValueHandling.Ignore;
                    regularSerializer.Serialize(internalWriter, value);
                    json = stringWriter.ToString();
                }
            }

            // Strips the outer braces so the stored fields can be spliced in; "{"a":1}" becomes
            // "\"a\":1". An object with no declared members gives "" and then holds only the
            // stored fields.
            json = json.Substring(1, json.Length - 2);

            // An empty Data list adds nothing, and stored fields follow the declared ones after a
            // comma, or stand alone when there were none.
            if (value is Object)
            {
                string additionalData = string.Empty;
                OutputObjectValues(ref additionalData, value as Object);
                if (!string.IsNullOrWhiteSpace(additionalData))
                {
                    // For example, declared "Id":5 and stored "Extra":"x" combine to
                    // "Id":5,"Extra":"x".
                    json = string.IsNullOrEmpty(json) ? additionalData : json + "," + additionalData;
                }
            }

            writer.WriteStartObject();
            // WriteRaw puts the spliced text between the braces unchecked, so it has to form valid
            // JSON members.
            writer.WriteRaw(json);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes a single Data entry; inArray set to true suppresses the "name": prefix, because
        /// array items have no names.
        /// </summary>
        private void AppendToJSONString(ref string json, object value, bool inArray)
        {
            if (value is AdditionalDataValue)
            {
                AdditionalDataValue storedAdditionalDataValue = value as AdditionalDataValue;

                if (!inArray && string.IsNullOrEmpty(storedAdditionalDataValue.AdditionalDataName))
                {
                    throw new Exception("Invalid XML provided: Value not contained within an Array must have a Name");
                }

                // JsonConvert.ToString quotes and escapes the value, and a null Value is written
                // as the empty string; for example, name Code with value A1 gives "Code":"A1".
                json += string.Format(@"{0}{1}", !inArray ? string.Format(@"""{0}"":", storedAdditionalDataValue.AdditionalDataName) : string.Empty, JsonConvert.ToString(storedAdditionalDataValue.Value != null ? storedAdditionalDataValue.Value : string.Empty));
            }
            else if (value is Array)
            {
                Array storedArray = value as Array;

                // Unlike values and objects, an array needs a name even inside another array,
                // although the name is then not written.
                if (string.IsNullOrEmpty(storedArray.AdditionalDataName))
                {
                    throw new Exception("Invalid XML provided: Array must have a Name");
                }

                // The array name is written only when the array is not inside another array.
                json += (!inArray ? @"""" + storedArray.AdditionalDataName + @""":" : string.Empty) + "[";

                // Items are written without names and joined by commas with none after the last;
                // for example, array Tags holding a and b gives "Tags":["a","b"].
                for (int dataIndex = 0; dataIndex < storedArray.Data.Count; dataIndex++)
                {
                    BaseAdditionalData store = storedArray.Data[dataIndex];

                    AppendToJSONString(ref json, store, inArray: true);

                    if (dataIndex < storedArray.Data.Count - 1)
                    {
                        json += ",";
                    }
                }

                json += "]";
            }
            else if (value is Object)
            {
                Object objectStore = value as Object;

                // Inside an array an object is written as a bare {...}; elsewhere it needs a name.
                if (!inArray && string.IsNullOrEmpty(objectStore.AdditionalDataName))
                {
                    throw new Exception("Invalid XML provided: Object not contained within an Array must have a Name");
                }
                if (!inArray)
                {
                    json += string.Format(@"""{0}"":", objectStore.AdditionalDataName);
                }
                json += "{";

                // Its Data entries become named members again, since OutputObjectValues passes
                // inArray as false.
                OutputObjectValues(ref json, objectStore);

                json += "}";
            }
        }

        /// <summary>
        /// Writes each Data entry as a named member, separated by commas; an empty list appends
        /// nothing, so the caller's braces give {}.
        /// </summary>
        private void OutputObjectValues(ref string json, Object additionalDataObject)
        {
            for (int dataIndex = 0; dataIndex < additionalDataObject.Data.Count; dataIndex++)
            {
                BaseAdditionalData store = additionalDataObject.Data[dataIndex];

                AppendToJSONString(ref json, store, false);

                if (dataIndex < additionalDataObject.Data.Count - 1)
                {
                    json += ",";
                }
            }
        }
    }
}
