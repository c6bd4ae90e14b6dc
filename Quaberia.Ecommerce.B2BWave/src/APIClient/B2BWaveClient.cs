/*
 * Wraps a RestSharp client for the B2B Wave REST API. The constructor sets the base URL, basic
 * authentication and a request-body serializer, and every query and send method goes through
 * Execute. Execute blocks on the async call and, when enabled, writes request and response log
 * files into the active workflow's working directory. It turns any status other than 200, 201 or
 * 404 into an exception. The Exists overloads build on one another, from a raw list lookup down to
 * copying a single id, while Get and Send parse response bodies with Newtonsoft.Json directly.
 */
using System.IO;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Quaberia.Core.Extensions;
using RestSharp.Serializers;

namespace Quaberia.Ecommerce.B2BWave.APIClient
{
    // Converts string ID's to numbers on serialization if possible, otherwise it leaves it as text
    public class B2BWaveIDConverter : JsonConverter
    {
        public override bool CanConvert(Type type) => type == typeof(string);

        /// <summary>
        /// The converter is one-way: any attempt to deserialize a value through it throws.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            int idAsInt;
            // Example: "42" and "0042" are both written as the number 42, while "SKU-7" or
            // "99999999999", which is beyond Int32, stays a quoted string.
            if (Int32.TryParse(value.ToString(), out idAsInt))
            {
                writer.WriteValue(idAsInt);
            }
            else
            {
                writer.WriteValue(value);
            }           
        }
    }

    /// <summary>
    /// Holds a root name for a class; the object classes apply it with names such as "product" and
    /// "order", and Inherited = true lets subclasses carry their base's root.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class B2BWaveJSONRootAttribute : Attribute
    {
        public string Root { get; set; }

        public B2BWaveJSONRootAttribute(string root)
        {
            this.Root = root;
        }
    }

    public class B2BWaveClient : RestClient
    {
        /// <summary>
        /// Read only in the constructor, for the base URL and the credentials.
        /// </summary>
        B2BWaveConnection Connection;        
        bool Log;

        public B2BWaveClient(B2BWaveConnection connection, bool log = false) : base(connection.URL)
        {
            this.Connection = connection;                  
            Log = log;

            #region Configure Client
            this.SetupRestClientFromQuaberiaSettings();

            // AppCode is sent as the user name and APIToken as the password on every request.
            Authenticator = new HttpBasicAuthenticator(this.Connection.AppCode, this.Connection.APIToken);
            // This serializer handles request bodies added with AddJsonBody; responses never pass
            // through it and are parsed with JsonConvert in each method instead.
            UseSerializer(() => new B2BWaveJSONSerializer());
            #endregion
        }

        #region Query Methods
        /// <summary>
        /// Issues a GET with one query parameter and reports whether the body parses as a non-empty
        /// JSON array of T. Execute sits outside the try, so its exceptions for statuses other than
        /// 200, 201 and 404 propagate, and a 404 gives false with records null. Any parse failure,
        /// such as a body that is not an array or has trailing content, is swallowed and also gives
        /// false with records null. An empty array gives false with records set to an empty list.
        /// </summary>
        public bool Exists<T>(string resource, KeyValuePair<string, string> query, out List<T> records)
        {
            records = null;

            RestRequest request = new RestRequest(resource, Method.Get);
            request.AddQueryParameter(query.Key, query.Value, true);

            RestResponse response = Execute(request);

            try
            {
                if (response.StatusCode != HttpStatusCode.NotFound)
                {
                    // Ignoring JSON nulls leaves any values set by T's constructor in place, so
                    // VATRule's nested objects stay non-null even if the body sends null for them.
                    var des = new JsonSerializerSettings
                    {
                        CheckAdditionalContent = true,
                        NullValueHandling = NullValueHandling.Ignore
                    };

                    records = JsonConvert.DeserializeObject<List<T>>(response.Content, des);
                    if (records.Count > 0)
                        return true;
                }                    
            }
            catch (Exception) { }

            return false;
        }

        public bool Exists<T>(string resource, KeyValuePair<string, string> query)
        {
            List<T> tRecords = null;
            return Exists<T>(resource, query, out tRecords);
        }

        /// <summary>
        /// Narrows the list lookup to its first element. When several records match, the first is
        /// still returned, and a warning naming the resource, the query and the chosen id is logged
        /// if the runtime allows logging. On false, record is null.
        /// </summary>
        public bool Exists<T>(string resource, KeyValuePair<string, string> query, out T record) where T : B2BWaveBaseObject
        {
            List<T> tRecords = null;
            record = null;

            if (Exists<T>(resource, query, out tRecords))
            {
                record = tRecords[0];

                if (tRecords.Count > 1 && RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("There was more than one record found at resource " + resource + " matching the query " + query.Key + " = " + query.Value + ". The first match (" + record.id + ") found has been selected.");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies only the id of the first match onto the caller's existing object and leaves its
        /// other fields unchanged; when nothing matches, record is untouched and false is returned.
        /// </summary>
        public bool Exists<T>(ref T record, string resource, KeyValuePair<string, string> query) where T : Objects.B2BWaveBaseObject
        {
            T tRecord;
            tRecord = null;

            if (this.Exists<T>(resource, query, out tRecord))
            {
                record.id = tRecord.id;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each key may carry several values, and each is added as its own query parameter: {
        /// "status": ["1", "2"] } becomes status=1&amp;status=2. Nothing is caught here, so a 404
        /// body that passes Execute is deserialized as-is, and a body that does not fit T throws
        /// from JsonConvert.
        /// </summary>
        public T Get<T>(string resource, Dictionary<string, List<String>> parameters = null)
        {
            RestRequest request = new RestRequest(resource, Method.Get);

            if (parameters != null && parameters.Count > 0)
            {
                foreach (var kv in parameters)
                {
                    foreach (String s in kv.Value)
                    {
                        request.AddQueryParameter(kv.Key, s, true);
                    }
                }
            }

            var response = Execute(request);

            var deserializationSettings = new JsonSerializerSettings
            {
                CheckAdditionalContent = true,
                NullValueHandling = NullValueHandling.Ignore
            };

            return JsonConvert.DeserializeObject<T>(response.Content, deserializationSettings);
        }
        #endregion

        #region Send Methods
        public T Patch<T>(string resource, T record) where T : class
        {
            return Send<T, T>(Method.Patch, resource, record);          
        }

        /// <summary>
        /// Use this form when the response shape differs from the request body.
        /// </summary>
        public TOutput Patch<TInput, TOutput>(string resource, TInput record) where TInput : class
        {
            return Send<TInput, TOutput>(Method.Patch, resource, record);
        }

        public T Post<T>(string resource, T record) where T : class
        {
            return Send<T, T>(Method.Post, resource, record);                  
        }

        public TOutput Post<TInput, TOutput>(string resource, TInput record) where TInput : class
        {
            return Send<TInput, TOutput>(Method.Post, resource, record);
        }

        /// <summary>
        /// Shared by the Patch and Post overloads. The body goes through the client's
        /// B2BWaveJSONSerializer via AddJsonBody, and the reply is parsed with settings that skip
        /// JSON nulls and reject trailing content. Execute does not throw on a 404, so a 404 body
        /// reaches this deserialization.
        /// </summary>
        private TOutput Send<TInput, TOutput>(Method method, string resource, TInput record) where TInput : class
        {
            RestRequest request = new RestRequest(resource, method);

            request.AddJsonBody(record);

            var response = Execute(request);

            var deserializationSettings = new JsonSerializerSettings
            {
                CheckAdditionalContent = true,
                NullValueHandling = NullValueHandling.Ignore
            };

            return JsonConvert.DeserializeObject<TOutput>(response.Content, deserializationSettings);
        }
        #endregion

        #region Core Methods
        /// <summary>
        /// Runs the request synchronously by blocking on ExecuteAsync and enforces the accepted
        /// status codes. The resource's file name without its extension names the log files:
        /// "api/products.json" gives "products".
        /// </summary>
        public RestResponse Execute(RestRequest request) 
        {
            RestResponse response = null;               

            string resourceName = Path.GetFileNameWithoutExtension(request.Resource);

            if (Log)
            {
                LogRequest(request, resourceName);
            }
            response = ExecuteAsync(request).Result;
            if (Log)
            {
                LogResponse(response, resourceName);
            }

            // Valid HTTP Status Codes
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NotFound)
            {
                // Only 200, 201 and 404 reach the caller, and every other status throws, other 2xx
                // codes included. A transport failure recorded by RestSharp is rethrown unchanged.
                if (response.ErrorException != null)
                {
                    throw response.ErrorException;
                }
                else
                {
                    string errorMessage = "There was an error processing the request to B2B Wave";

                    if (!string.IsNullOrEmpty(response.Content))
                    {
                        // Starting from an empty error object means a body that fails to parse
                        // still produces a message, only with blank or default status and text.
                        B2BWaveGenericAPIError error = new B2BWaveGenericAPIError();
                        try
                        {
                            error = JsonConvert.DeserializeObject<B2BWaveGenericAPIError>(response.Content);
                        }
                        catch (Exception) { }

                        // The error field wins over message when both are present.
                        string field = !string.IsNullOrEmpty(error.Error) ? error.Error : error.Message;
                        throw new Exception(errorMessage + " - Status Code: " + error.Status + " Message: " + field);
                    }
                    else
                    {
                        throw new Exception(errorMessage + " - Could not parse the response from B2B Wave. Enable log debug messages and view the request / response files in your working directory for more info.");
                    }
                }
            }

            return response;
        }

        private void LogRequest(RestRequest request, string resourceName)
        {
            // The file name joins a timestamp down to ten-millionths of a second, the method and
            // the resource name, for example <timestamp>_Get_request_products.xml, so each call
            // gets its own file and the files sort by time.
            string path = Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, string.Format("{0}_{1}_request_{2}.xml", DateTime.Now.ToString("yyyyMMddHHmmssfffffff"), request.Method, resourceName));

            B2BWaveRestAPIRequest b2BWaveRestAPIRequest = new B2BWaveRestAPIRequest();
            b2BWaveRestAPIRequest.Resource = request.Resource;
            b2BWaveRestAPIRequest.Address = (B2BWaveAPIUri)BuildUri(request);

            // Every request parameter is recorded as a header entry together with its parameter
            // type, query values and body included, not only HTTP headers.
            foreach (Parameter h in request.Parameters)
            {
                var newHeader = new B2BWaveAPIHeader(h.Name, h.Value, h.Type.ToString());
                b2BWaveRestAPIRequest.Headers.Add(newHeader);
            }

            Quaberia.Core.Helpers.SerializeHelper.Serialize(path, b2BWaveRestAPIRequest, null, null);
        }

        public void LogResponse(RestResponse response, string resourceName)
        {
            // Mirrors LogRequest, taking the method from the response's originating request and
            // using a _response_ marker in the name.
            string path = Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, string.Format("{0}_{1}_response_{2}.xml", DateTime.Now.ToString("yyyyMMddHHmmssfffffff"), response.Request.Method, resourceName));

            B2BWaveRestResponse b2BWaveRestResponse = new B2BWaveRestResponse();
            b2BWaveRestResponse.StatusCode = response.StatusCode;
            b2BWaveRestResponse.Content = response.Content;
            b2BWaveRestResponse.ResponseUri = (B2BWaveAPIUri)response.ResponseUri;
            b2BWaveRestResponse.ErrorMessage = response.ErrorMessage;

            foreach (HeaderParameter header in response.Headers)
            {
                var newHeader = new B2BWaveAPIHeader(header.Name, header.Value, header.Type.ToString());
                b2BWaveRestResponse.Headers.Add(newHeader);
            }

            Quaberia.Core.Helpers.SerializeHelper.Serialize(path, b2BWaveRestResponse, null, null);
        }
        #endregion
    }
}
