/*
 * Reads, creates and updates records on a remote JSON API through one shared WebClient, and turns
 * the replies into MyMobileWorkersData or MyMobileWorkersResponseData objects. Action is the entry
 * point. Uploads serialize the input under a root element beside the API key. Updates send one
 * POST per record, with that record's reference appended to the query. Downloads fetch a URL and
 * deserialize the reply. Each path wraps the raw reply in an outer object keyed by a root name
 * before deserializing, and after a download MapCustomFields converts the unbound JSON of each
 * IDownloadObject into CustomField lists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient
{
    public class MyMobileWorkersApiClient
    {
        /// <summary>
        /// Written into every upload body by SerializeJson and into Connect's query; the
        /// parameterless constructor leaves it empty.
        /// </summary>
        private string _apiKey;
        /// <summary>
        /// Every request this instance makes goes through this one WebClient, which does not
        /// support concurrent operations, so calls on one instance must run one at a time.
        /// </summary>
        private WebClient _webClient = new WebClient();

        public MyMobileWorkersApiClient()
        {
            _apiKey = string.Empty;
        }

        public MyMobileWorkersApiClient(string apiKey)
        {
            _apiKey = apiKey;
        }

        /// <summary>
        /// Wraps a reply under a non-empty root so it lands under that key; with
        /// treatJsonResponseAsArray it is also bracketed, so root "jobs" and reply
        /// {"job_number":"1"} become {"jobs":[{"job_number":"1"}]}. An empty root deserializes the
        /// reply as it is. Custom fields are mapped before the result is returned.
        /// </summary>
        private object Download(string url, string root, bool treatJsonResponseAsArray = false)
        {
            var response = _webClient.DownloadString(url);

            if (!string.IsNullOrEmpty(root))
                response = "{\"" + root + "\":" + (treatJsonResponseAsArray ? "[" : string.Empty) + response + (treatJsonResponseAsArray ? "]" : string.Empty) + "}";

            var result = JsonConvert.DeserializeObject<MyMobileWorkersData>(response);

            MapCustomFields(result);

            return result;
        }

        /// <summary>
        /// Gives one key=value pair per value, so a key with several values repeats: a=1, a=2 and
        /// b=3 give "a=1&amp;a=2&amp;b=3". A null collection gives an empty string. No leading "?"
        /// or "&amp;" is added, so callers supply the separator.
        /// </summary>
        private string GenerateParameters(NameValueCollection collection)
        {
            string[] param;

            if (collection != null)
            {
                param = collection.AllKeys.SelectMany(key => collection.GetValues(key), (key, value) => string.Format("{0}={1}", key, value)).ToArray();

                return string.Join("&", param);
            }

            return string.Empty;
        }

        /// <summary>
        /// A null item is never downloadable, because the is test fails on null, which lets callers
        /// pass empty property values straight in.
        /// </summary>
        private bool IsDownloadable(object item)
        {
            return item is IDownloadObject;
        }

        /// <summary>
        /// Runs Map on each IDownloadObject it finds within two levels of the downloaded object:
        /// each top-level property value, each element of a top-level list, and each property of
        /// those elements, whether a single value or a list. Objects nested deeper than that are
        /// not visited. Values that are neither lists nor downloadable are passed over.
        /// </summary>
        private void MapCustomFields(object data)
        {
            foreach (var property in data.GetType().GetProperties())
            {
                var value = property.GetValue(data);

                if (value is IList)
                {
                    foreach (var item in (IList)value)
                    {
                        if (IsDownloadable(item))
                            Map((IDownloadObject)item);

                        foreach (var childProperty in item.GetType().GetProperties())
                        {
                            var childValue = childProperty.GetValue(item, null);

                            if (childValue is IList)
                            {
                                foreach (var childItem in (IList)childValue)
                                {
                                    if (IsDownloadable(childItem))
                                        Map((IDownloadObject)childItem);
                                }
                            }
                            else
                            {
                                if (IsDownloadable(childValue))
                                    Map((IDownloadObject)childValue);
                            }
                        }
                    }
                }
                else
                {
                    if (IsDownloadable(value))
                        Map((IDownloadObject)value);
                }
            }
        }

        /// <summary>
        /// Turns Extras, the JSON members that bound to no declared property, into CustomField
        /// entries appended to CustomFields, creating the list when it is null. Null values are
        /// skipped. An array gives one entry per usable element, an object gives one entry whose
        /// fields come from MapJObject, and any other value gives one entry holding its text. For
        /// extras {"colour":"red","tags":["a",""]} the entries are colour=red and tags=a, and the
        /// empty element is dropped. Entries are appended, so mapping one object twice duplicates
        /// them.
        /// </summary>
        public void Map(IDownloadObject item)
        {
            if (item.CustomFields == null)
                item.CustomFields = new List<CustomField>();

            if (item.Extras != null)
            {
                foreach (var extra in item.Extras)
                {
                    if (extra.Value != null)
                    {
                        CustomField customField = new CustomField();

                        if (extra.Value is JArray)
                        {
                            foreach (var token in (JArray)extra.Value)
                            {
                                // Object elements are mapped by field; other elements give their text.
                                customField = new CustomField();
                                customField.name = extra.Key;
                                if (token is JObject)
                                    customField = MapJObject((JObject)token, customField);
                                else if (!string.IsNullOrEmpty(token.ToString()))
                                    customField.value = token.ToString();
                                else
                                    continue;
                                // Only object elements and elements with non-empty text reach this
                                // point, and every entry from one array shares the extra's key as
                                // its name.
                                item.CustomFields.Add(customField);
                            }
                        }
                        else if (extra.Value is JObject)
                        {
                            // An object extra becomes a single entry whose value stays unset and
                            // whose fields list carries the object's members.
                            customField.name = extra.Key;
                            customField = MapJObject((JObject)extra.Value, customField);
                            item.CustomFields.Add(customField);
                        }
                        else if (!string.IsNullOrEmpty(extra.Value.ToString()))
                        {
                            // A scalar with empty text gives no entry at all.
                            customField.name = extra.Key;
                            customField.value = extra.Value.ToString();
                            item.CustomFields.Add(customField);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one Field to customField.fields for each property of input and returns the same
        /// instance. A scalar property sets the Field's value when its text is non-empty, and the
        /// Field is added even when it is empty. A nested object becomes one CustomField named
        /// after the property and mapped recursively. An array becomes one such CustomField per
        /// element. So {"a":"1","b":{"c":"2"}} gives fields a=1 and b, and b holds a CustomField
        /// named b with the field c=2.
        /// </summary>
        public CustomField MapJObject(JObject input, CustomField customField)
        {
            var properties = input.Properties();

            if (properties != null && properties.Count() > 0)
            {
                foreach (var property in properties)
                {
                    Field field = new Field();
                    field.name = property.Name;
                    var value = property.Value.ToString();

                    if (property.Value is JArray)
                    {
                        foreach (var token in (JArray)property.Value)
                        {
                            // Each element is cast straight to JObject, so an array of plain
                            // values throws InvalidCastException here.
                            JObject jObject = (JObject)token;
                            CustomField newCustomField = new CustomField();
                            newCustomField.name = field.name;
                            newCustomField = MapJObject(jObject, newCustomField);
                            field.CustomFields.Add(newCustomField);
                        }
                    }
                    else if (property.Value is JObject)
                    {
                        CustomField newCustomField = new CustomField();
                        newCustomField.name = field.name;
                        newCustomField = MapJObject((JObject)property.Value, newCustomField);
                        field.CustomFields.Add(newCustomField);
                    }
                    else if (!string.IsNullOrEmpty(value))
                    {
                        field.value = value;
                    }

                    customField.fields.Add(field);
                }
            }

            return customField;
        }

        /// <summary>
        /// Produces the upload body {"key":&lt;api
        /// key&gt;,"update_existing":"true",&lt;root&gt;:&lt;input&gt;}, with update_existing
        /// written as the string "true". Members of input whose value is null are left out. The
        /// writer is driven by hand so the serialized input can sit under root beside the two fixed
        /// members.
        /// </summary>
        private string SerializeJson(object input, string root)
        {
            JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer() { NullValueHandling = NullValueHandling.Ignore };

            using (var sw = new StringWriter())
            using (var writer = new JsonTextWriter(sw))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("key");
                writer.WriteValue(_apiKey);

                writer.WritePropertyName("update_existing");
                writer.WriteValue("true");

                writer.WritePropertyName(root);
                serializer.Serialize(writer, input);
                writer.WriteEndObject();

                return sw.ToString();
            }
        }

        /// <summary>
        /// Sends one POST with an empty body per record. url already holds the shared query, and
        /// each record's Reference pairs are appended after "&amp;". input must be a generic list
        /// whose element type implements IUpdateObject, or the call throws. Each non-empty reply is
        /// wrapped, completed with an empty list and deserialized, and the parsed replies come back
        /// as a List&lt;MyMobileWorkersResponseData&gt;, which UpdateJobStatus.GetResponses casts
        /// back.
        /// </summary>
        private object Update(string url, NameValueCollection parameters, object input)
        {
            Type type = input.GetType().GetGenericArguments()[0];

            if (input is IList && typeof(IUpdateObject).IsAssignableFrom(type))
            {
                List<MyMobileWorkersResponseData> responses = new List<MyMobileWorkersResponseData>();

                foreach (IUpdateObject item in (IList)input)
                {
                    // Restoring url after each request keeps one record's reference from being
                    // carried into the next record's query.
                    var backup = url;
                    url += "&" + GenerateParameters(item.Reference);
                    string response = _webClient.UploadString(url, string.Empty);

                    if (!string.IsNullOrEmpty(response))
                    {
                        // Wraps the reply under the lowercased element type name plus "s", so for
                        // a Job list {"successful":[...]} becomes {"jobs":{"successful":[...]}}.
                        response = $"{{\"{type.Name.ToLower()}s\":{response}}}";
                        // Inserts the missing list just after the last closing bracket. A reply
                        // that contains "failed" anywhere gets an empty successful list, and any
                        // other reply gets an empty failed list, giving for example
                        // {"jobs":{"successful":[...],"failed":[]}}.
                        int position = response.LastIndexOf("]") + 1;
                        string inject = response.Contains("failed") ? ",\"successful\":[]" : ",\"failed\":[]";
                        var result = response.Insert(position, inject);

                        try
                        {
                            var data = JsonConvert.DeserializeObject<MyMobileWorkersResponseData>(result);

                            if (data != new MyMobileWorkersResponseData())
                                responses.Add(data);
                        }
                        catch (Exception ex)
                        {
                            // Rethrows a parse error with only the original message, so the inner
                            // exception and its stack are not kept.
                            throw new Exception(string.Format("Failed to parse response from My Mobile Workers API: {0}", ex.Message));
                        }
                    }

                    url = backup;
                }

                return responses;
            }

            throw new Exception("You have provided an invalid object to update, please make sure the object you're trying to update inherits from the IUpdateObject interface.");
        }

        /// <summary>
        /// Sets a JSON content type, posts the body from SerializeJson and wraps a non-empty reply
        /// under root. With root "categories" a reply {...} is read as {"categories":{...}} into
        /// MyMobileWorkersResponseData. An empty reply returns null.
        /// </summary>
        private object Upload(string url, object input, string root)
        {
            _webClient.Headers.Add("Content-Type", "application/json");
            var json = SerializeJson(input, root);
            string response = _webClient.UploadString(url, json);

            if (!string.IsNullOrEmpty(response))
            {
                response = "{\"" + root + "\":" + response + "}";
                return JsonConvert.DeserializeObject<MyMobileWorkersResponseData>(response);
            }

            return null;
        }

        /// <summary>
        /// Dispatches on method. Upload needs both input and root and does not use parameters. Any
        /// other method needs parameters, which are appended to url with no separator, so url must
        /// already end where a query can continue. Update then sends per-record requests built from
        /// input, and every other method downloads url using root and treatJsonResponseAsArray.
        /// </summary>
        public object Action(string url, MethodEnum method, ILog log, NameValueCollection parameters = null, object input = null, string root = "", bool treatJsonResponseAsArray = false)
        {
            if (method == MethodEnum.Upload)
            {
                if (input == null)
                    throw new Exception("You must provide a valid object when uploading data.");

                if (string.IsNullOrEmpty(root))
                    throw new Exception("You must provide a valid root element when uploading data.");

                return Upload(url, input, root);
            }
            else
            {
                if (parameters != null)
                {
                    url += this.GenerateParameters(parameters);

                    if (method == MethodEnum.Update)
                        return this.Update(url, parameters, input);
                    else
                        return this.Download(url, root, treatJsonResponseAsArray);
                }

                throw new Exception("You must provide parameters when performing either an update or download operation.");
            }
        }

        /// <summary>
        /// Calls the test endpoint with api_key in the query and returns true only when the reply
        /// deserializes to an Authenticate with a non-empty success_message. Network and HTTP
        /// errors from DownloadString are not caught here.
        /// </summary>
        public bool Connect()
        {
            var url = string.Format("https://api.mymobileworkers.com:8181/api/1/{0}?", "companies/company/test_key");
            url += "api_key=" + _apiKey;

            var response = _webClient.DownloadString(url);
            Authenticate result = JsonConvert.DeserializeObject<Authenticate>(response);
            return result != null && !string.IsNullOrEmpty(result.success_message);
        }
    }
}
