/*
 * A RestSharp serializer built on Newtonsoft.Json. Serialize uses a shared default setup (enums as
 * strings, date formats, nulls skipped) plus AdditionalDataConverter, so captured extra fields are
 * written back out. Deserialize parses the response once into a JToken tree and then runs typed
 * passes in which unknown members count as errors. The error handler stores the raw JSON of
 * unknown members into AdditionalData Object instances through ReadUnrecognisedObject. For a value
 * that cannot be parsed, it removes that property through ChangingPropertyContractResolver and
 * allows another pass. The resolver lives in a field, so removals last for later calls on the same
 * instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Array = Quaberia.VelriRen.Objects.Rest.AdditionalData.Array;
using DataFormat = RestSharp.DataFormat;

namespace Quaberia.VelriRen.RestApiClient
{
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        /// <summary>
        /// IsSupportedContentType compares against these exactly and case-sensitively, so "*+json"
        /// matches only that literal text, not as a pattern.
        /// </summary>
        public string[] AcceptedContentTypes { get; } = new[] {
                "application/json",
                "text/json",
                "text/x-json",
                "text/javascript",
                "*+json",
            };

        private AdditionalDataConverter _converter;
        private ChangingPropertyContractResolver _changingPropertyContractResolver;

        public NewtonsoftJsonSerializer()
        {
            ContentType = "application/json";
            _converter = new AdditionalDataConverter();
            // The resolver starts unset and is chained on each retry pass, so properties
            // removed on one pass stay removed on later passes and later calls.
            _changingPropertyContractResolver = null;
        }

        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        /// <summary>
        /// Has only a getter and no initializer, so it always holds the enum's default value.
        /// </summary>
        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            // A new serializer is built on each call, while the one converter instance is shared
            // between calls.
            JsonSerializer serializer = GetDefaultSerializer();
            serializer.Converters.Add(_converter);

            using (StringWriter stringWriter = new StringWriter())
            {
                using (JsonWriter writer = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(writer, obj);
                    return stringWriter.ToString();
                }
            }
        }

        public string Serialize(RestSharp.Parameter parameter)
        {
            // Only the parameter's Value is serialized; its name and type are not written.
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(RestSharp.RestResponse response)
        {
            JsonSerializer serializer = null;
            // Parsed up front for the error handler, which walks this tree to find the raw JSON of
            // a member the typed pass rejected; invalid JSON throws here before any pass runs.
            JToken root = JToken.Parse(response.Content);
            StringReader sr = null;
            JsonTextReader jr = null;
            // i counts finished passes and reprocessCounter counts removed properties, so there
            // are at most one more pass than removals.
            int i = 0;
            int reprocessCounter = 0;

            try
            {
                T deserialisedObject = default;
                do
                {
                    serializer = GetDefaultSerializer();

                    // Each retry pass wraps the previous resolver so the removed-property list carries
                    // forward into the retry.
                    if (_changingPropertyContractResolver == null || i > 0)
                    {
                        _changingPropertyContractResolver = new ChangingPropertyContractResolver(_changingPropertyContractResolver);
                    }
                    serializer.ContractResolver = _changingPropertyContractResolver;
                    // Makes unknown JSON members raise errors, which the handler below turns into
                    // captured data instead of failures.
                    serializer.MissingMemberHandling = MissingMemberHandling.Error;
                    // Every error is marked handled except a top-level "message" member, so only
                    // that error escapes from Deserialize.
                    serializer.Error += (object sender, Newtonsoft.Json.Serialization.ErrorEventArgs eventArgs) =>
                    {
                        // Errors are told apart only by the lowercased text of Newtonsoft's
                        // message.
                        string errorMessageCheck = eventArgs.ErrorContext.Error.Message.ToLower();

                        if (errorMessageCheck.Contains("could not convert") || errorMessageCheck.Contains("error converting value") || errorMessageCheck.Contains("could not find member"))
                        {
                            if (eventArgs.CurrentObject is Objects.Rest.AdditionalData.Object)
                            {
                                bool inArray = false;
                                Objects.Rest.AdditionalData.Object objectWithAdditionalData = eventArgs.CurrentObject as Objects.Rest.AdditionalData.Object;
                                // For example, "Items[2].Extra" splits into "Items", "2]" and
                                // "Extra"; array parts keep the trailing ']' that is trimmed
                                // below.
                                string[] path = eventArgs.ErrorContext.Path.Split(new char[] { '.', '[' });

                                JToken currentJSONElement = root;

                                // A failing member named "message" at the root is not captured;
                                // leaving it unhandled lets the error propagate.
                                if (path != null && path.Length == 1 && path[0] == "message")
                                {
                                    eventArgs.ErrorContext.Handled = false;
                                    return;
                                }

                                for (int pathIndex = 0; pathIndex < path.Length; pathIndex++)
                                {
                                    string pathPart = path[pathIndex];

                                    if (currentJSONElement != null)
                                    {
                                        if (currentJSONElement is JObject)
                                        {
                                            currentJSONElement = ((JObject)currentJSONElement)[pathPart];
                                            inArray = false;
                                        }
                                        else if (currentJSONElement is JArray && pathPart != string.Empty)
                                        {
                                            // Drops the ']' so "2]" parses to 2; a part that
                                            // doesn't parse leaves arrayIndex at 0.
                                            pathPart = pathPart.Substring(0, pathPart.Length - 1);
                                            int.TryParse(pathPart, out int arrayIndex);
                                            currentJSONElement = ((JArray)currentJSONElement)[arrayIndex];
                                            // Records whether the last step was an array index, so
                                            // a value captured from an array is stored without a
                                            // name.
                                            inArray = true;
                                        }
                                        else if (currentJSONElement is JProperty)
                                        {
                                            currentJSONElement = ((JProperty)currentJSONElement)[pathPart];
                                            inArray = false;
                                        }
                                    }
                                }

                                // currentJSONElement may be null if a path part was not found;
                                // that member is then skipped.
                                if (currentJSONElement != null)
                                {
                                    // The captured JSON goes into the Data list of the object
                                    // being filled when the error occurred.
                                    ReadUnrecognisedObject(currentJSONElement, objectWithAdditionalData, inArray);
                                }

                                eventArgs.ErrorContext.Handled = true;
                                return;
                            }
                            else
                            {
                                // Conversion errors on other object types are swallowed: the
                                // member is skipped and the pass carries on.
                                eventArgs.ErrorContext.Handled = true;
                                return;
                            }
                        }
                        else if (errorMessageCheck.Contains("unexpected character encountered while parsing value"))
                        {
                            // The property name is the part after the last '.', so a path such as
                            // "Owner.Since" removes "Since" from the contract for the current
                            // object's type.
                            _changingPropertyContractResolver.RemoveProperty(eventArgs.CurrentObject.GetType(), eventArgs.ErrorContext.Path.Substring(eventArgs.ErrorContext.Path.LastIndexOf('.') + 1));
                            eventArgs.ErrorContext.Handled = true;
                            reprocessCounter++;
                            return;
                        }

                        // Any other error is also ignored, and that member is skipped.
                        eventArgs.ErrorContext.Handled = true;
                        return;
                    };

                    // Each pass reads the raw content afresh with the current resolver; the parsed
                    // root is used only for lookups.
                    sr = new StringReader(response.Content);
                    jr = new JsonTextReader(sr);
                    deserialisedObject = serializer.Deserialize<T>(jr);

                    // Closed and set to null so the finally block does not close the readers a
                    // second time.
                    jr.Close();
                    jr = null;
                    sr.Close();
                    sr = null;

                    // A non-null result ends the loop at once, so another pass runs only when this
                    // one returned null.
                    if (deserialisedObject != null)
                    {
                        break;
                    }
                } while (i++ < reprocessCounter);

                return deserialisedObject;
            }
            catch
            {
                throw;
            }
            finally
            {
                // jr is still set only when Deserialize threw, and sr is always set alongside it.
                if (jr != null)
                {
                    jr.Close();
                    jr = null;
                    sr.Close();
                    sr = null;
                }
            }
        }

        /// <summary>
        /// Gets the JSON serializer with the default settings
        /// </summary>
        private JsonSerializer GetDefaultSerializer()
        {
            JsonSerializer serializer = new JsonSerializer();

            // K writes the time zone offset, or Z for UTC.
            serializer.DateFormatString = "yyyy-MM-ddTHH:mm:ssK";
            serializer.Converters.Add(new StringEnumConverter());
            MultiFormatDateConverter multiFormatDateConverter = new MultiFormatDateConverter();
            multiFormatDateConverter.DateTimeFormats.Add("yyyy-MM-ddTHH:mm:ssZ");
            multiFormatDateConverter.DateTimeFormats.Add("yyyy-MM-dd");
            serializer.Converters.Add(multiFormatDateConverter);
            // Null values are left out of written JSON, and JSON nulls are not assigned when
            // reading.
            serializer.NullValueHandling = NullValueHandling.Ignore;

            return serializer;
        }

        /// <summary>
        /// Turns a JSON token into stored data on the target. Names come from the text after the
        /// last '.' in the token's path, so a root member "Extra" keeps its whole path and
        /// "Extra.a" gives "a".
        /// </summary>
        private void ReadUnrecognisedObject(JToken value, IAdditionalValueCollection targetUnrecognisedObject, bool inArray)
        {
            if (value is JArray)
            {
                JArray valueAsArray = value as JArray;
                Array newStoredArray = new Array();

                // An array always gets a name, even inside another array; a nested array at path
                // "Matrix[0]" is named "Matrix[0]", since that path has no '.'.
                newStoredArray.AdditionalDataName = valueAsArray.Path.Substring(valueAsArray.Path.LastIndexOf('.') + 1);

                foreach (JToken arrayItem in valueAsArray)
                {
                    ReadUnrecognisedObject(arrayItem, newStoredArray, inArray: true);
                }

                targetUnrecognisedObject.Data.Add(newStoredArray);
            }
            else if (value is JProperty || value is JValue)
            {
                AdditionalDataValue newStoredValue = new AdditionalDataValue();

                if (!inArray)
                {
                    newStoredValue.AdditionalDataName = value.Path.Substring(value.Path.LastIndexOf('.') + 1);
                }

                // For a JValue this is the value as text; a JProperty gives its whole "name":
                // value text.
                newStoredValue.Value = value?.ToString();
                targetUnrecognisedObject.Data.Add(newStoredValue);
            }
            else
            {
                Objects.Rest.AdditionalData.Object newStoredObject = new Objects.Rest.AdditionalData.Object();

                if (!inArray)
                {
                    newStoredObject.AdditionalDataName = value.Path.Substring(value.Path.LastIndexOf('.') + 1);
                }

                // Values() yields each property value of the object, and every value is stored
                // under its own name.
                foreach (var child in value.Values())
                {
                    ReadUnrecognisedObject(child, newStoredObject, inArray: false);
                }

                targetUnrecognisedObject.Data.Add(newStoredObject);
            }
        }
    }
}
