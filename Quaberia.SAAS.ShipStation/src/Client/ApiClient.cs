/*
 * Sends every ShipStation request for the library and owns the per-area API objects that build
 * those requests. The constructor creates one RestClient and hands itself to each API wrapper,
 * which then calls CallApi with a relative path, method, optional query dictionary and optional
 * JSON body. CallApi adds Basic authorization from Connection and passes the request and response
 * to SaveToFile. It then waits and retries on rate limiting, turns HTTP failures into ApiException
 * and otherwise deserializes the body into the requested type. CheckLogin is a static probe that
 * needs no instance.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Quaberia.SAAS.ShipStation.Api;
using Newtonsoft.Json;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using System.Threading;
using System.Linq;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend
    /// </summary>
    public class ApiClient : IDisposable, IQuaberiaRestClient
    {
        private bool disposed;
        internal ILog Log { get; private set; }

        /// <summary>
        /// Read on every CallApi, so changing the key or secret here affects the next request;
        /// Dispose sets it to null.
        /// </summary>
        public ShipStationConnection Connection { get; set; }

        public RestClient RestClient { get; private set; }

        public AccountsApi Accounts { get; private set; }

        public CarriersApi Carriers { get; private set; }

        public FulfillmentsApi Fulfillments { get; private set; }

        public OrdersApi Orders { get; private set; }

        public ShipmentsApi Shipments { get; private set; }

        public StoresApi Stores { get; private set; }

        public bool SaveAPIDataToFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public ApiClient(ShipStationConnection connection, ILog log)
        {
            this.Log = log;
            this.Connection = connection;

            // One RestClient is shared by every API wrapper, and relative paths passed to CallApi
            // are resolved against its base address.
            RestClient = new RestClient("https://ssapi.shipstation.com/");
            RestClient.SetupRestClientFromQuaberiaSettings();

            this.Accounts = new AccountsApi(this);
            this.Carriers = new CarriersApi(this);
            this.Fulfillments = new FulfillmentsApi(this);
            this.Orders = new OrdersApi(this);
            this.Shipments = new ShipmentsApi(this);
            this.Stores = new StoresApi(this);
        }

        /// <summary>
        /// Checks a key and secret without an ApiClient instance by requesting the store list. Any
        /// status from 1 to 399 counts as valid. A 4xx or 5xx reply returns false with errorMessage
        /// left null, and only a thrown exception fills errorMessage.
        /// </summary>
        public static bool CheckLogin(string apiKey, string apiSecret, out string errorMessage)
        {
            var loginOk = false;
            errorMessage = null;
            try
            {
                var restClient = new RestClient("https://ssapi.shipstation.com/");
                restClient.SetupRestClientFromQuaberiaSettings();
                var request = new RestRequest("stores", Method.Get);
                var text = Base64Encode(apiKey + ":" + apiSecret);
                request.AddHeader("Authorization", "Basic " + text);
                var response = restClient.ExecuteAsync(request).Result;

                if (response.StatusCode > 0 && response.StatusCode < HttpStatusCode.BadRequest)
                {
                    // Stores call has returned success code, so credentials are ok
                    loginOk = true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;

            }
            return loginOk;
        }

        /// <summary>
        /// Sends one request synchronously, blocking on Result, and returns its body as T; it
        /// throws ApiException when no HTTP reply arrives and when the reply status is 400 or
        /// above.
        /// </summary>
        internal T CallApi<T>(string path, Method method, Dictionary<string, string> queryParams = null, string postBody = null)
        {
            var request = new RestRequest(path, method);
            // Credentials are encoded as Base64 of key:secret on each call, e.g. key abc with
            // secret xyz is sent as Basic YWJjOnh5eg==.
            var authorization = Base64Encode(this.Connection.ApiKey + ":" + this.Connection.ApiSecret);
            request.AddHeader("Authorization", "Basic " + authorization);
            if (queryParams != null)
            {
                foreach (var keyValue in queryParams)
                {
                    // GetOrPost parameters end up in the query string for GET requests, which is
                    // how every listing call passes its filters.
                    request.AddParameter(keyValue.Key, keyValue.Value, ParameterType.GetOrPost);
                }
            }
            if (!string.IsNullOrEmpty(postBody))
            {
                request.AddStringBody(postBody, DataFormat.Json);
            }
            // The request is passed to SaveToFile before sending and the response right after,
            // both labelled ShipStation.
            request.SaveToFile(this, "ShipStation");

            var response = RestClient.ExecuteAsync(request).Result;

            response.SaveToFile(this, "ShipStation");

            // Status 0 means no HTTP reply arrived at all, such as a connection or timeout
            // failure, so the message is built from the transport exception, adding its inner
            // exception's message when there is one.
            if (response.StatusCode == 0)
            {
                string statusReason = response.ErrorMessage;
                if (response.ErrorException != null)
                {
                    if (response.ErrorException.InnerException != null)
                    {
                        statusReason = $"{response.ErrorException.Message}: {response.ErrorException.InnerException.Message}";
                    }
                    else
                    {
                        statusReason = response.ErrorException.Message;
                    }
                }
                throw new ApiException((int)response.StatusCode, $"Error calling {path}: {statusReason}", response.ErrorMessage);
            }

            // The rate limit is reported in two headers:
            // 1) "X-Rate-Limit-Remaining": the number of calls remaining until reaching the rate limit. 
            // 2) "X-Rate-Limit-Reset" : the amount of time in seconds until the current rate limit window elapses and your limit is reset.
            int callsLeft = 0;
            // A missing or unparsable header leaves callsLeft at 0, which also leads to the wait
            // below.
            HeaderParameter rateLimitHeader = (response.Headers?.FirstOrDefault(h => h.Name == "X-Rate-Limit-Remaining")) as HeaderParameter;
            if (rateLimitHeader != null && rateLimitHeader.Value != null && int.TryParse(rateLimitHeader.Value.ToString(), out int temp))
            {
                callsLeft = temp;
            }

            // A 429 or an exhausted allowance makes the thread sleep until the window resets;
            // after a wait on any other status the current response is still used.
            if ((int)response.StatusCode == 429 || callsLeft == 0)
            {
                this.WaitForApiLimitReset(response);
            }

            //Redo the call that was being made
            if ((int)response.StatusCode == 429)
            {
                // After the wait, a 429 request is sent again with the same arguments, and this
                // repeats for as long as the server keeps answering 429.
                return CallApi<T>(path, method, queryParams, postBody);
            }

            if (response.StatusCode >= HttpStatusCode.BadRequest)
            {
                ErrorResponse errorResponse = null;
                try
                {
                    // The error body is first tried as an ErrorResponse, whose ToString lists the
                    // message and each field's errors. If that parse fails or yields null, the raw
                    // content is used, and with no content the status code alone.
                    errorResponse = (ErrorResponse)this.Deserialize(response.Content, typeof(ErrorResponse));
                }
                catch (Exception) { }
                if (errorResponse != null)
                {
                    throw new ApiException((int)response.StatusCode,
                        $"Error calling {path}: {errorResponse}",
                        errorResponse);
                }
                else if (!string.IsNullOrEmpty(response.Content))
                {
                    throw new ApiException((int)response.StatusCode, $"Error calling {path}: {response.Content}", response.Content);
                }
                else
                {
                    throw new ApiException((int)response.StatusCode,
                        $"Error calling {method} {path}: {response.StatusCode}",
                        response.StatusCode);
                }
            }

            return (T)this.Deserialize(response.Content, typeof(T));
        }

        private void WaitForApiLimitReset(RestResponse response)
        {
            // Defaults to 60 seconds when the X-Rate-Limit-Reset header is missing or not an
            // integer; e.g. a header of 12 sleeps 12000 ms.
            int secondsTillRateLimitResets = 60;

            HeaderParameter rateLimitHeader = (response.Headers?.FirstOrDefault(h => h.Name == "X-Rate-Limit-Reset")) as HeaderParameter;
            if (rateLimitHeader != null && rateLimitHeader.Value != null && int.TryParse(rateLimitHeader.Value.ToString(), out int temp))
            {
                secondsTillRateLimitResets = temp;
            }
            // Now wait for the time needed for the rate limit to reset
            Thread.Sleep(secondsTillRateLimitResets * 1000);
        }

        private static string Base64Encode(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Serialize an object into JSON string.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>JSON string.</returns>
        public string Serialize(object obj)
        {
            try
            {
                // Null properties are omitted from the JSON, and a null object yields null, which
                // CallApi treats as no body.
                return obj != null ? JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }) : null;
            }
            catch (Exception ex)
            {
                throw new ApiException(500, ex.Message);
            }

        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="content">JSON string.</param>
        /// <param name="type">Object type.</param>
        /// <returns>Object representation of the JSON string.</returns>
        internal object Deserialize(string content, Type type)
        {
            // Returns the raw text when object is requested, converts strings with
            // Convert.ChangeType and otherwise parses JSON with Json.NET; only an IOException
            // during that parse is rewrapped as ApiException.
            if (type == typeof(Object))
            {
                return content;
            }
            //If declared type is a datetime type, deserialize it using ISO Timezone specification
            if (type.Name.StartsWith("System.Nullable`1[[System.DateTime"))
            {
                return DateTime.Parse(content, null, System.Globalization.DateTimeStyles.RoundtripKind);
            }

            if (type == typeof(String) || type.Name.StartsWith("System.Nullable"))
            {
                return ConvertType(content, type);
            }

            try
            {
                return JsonConvert.DeserializeObject(content, type);
            }
            catch (IOException e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        private static object ConvertType(object source, Type dest)
        {
            return Convert.ChangeType(source, dest);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Dispose pattern - https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose#resource-cleanup-with-the-dispose-methods
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Orders.Dispose();
                //Cleanup

                RestClient = null;
                Connection = null;
            }

            //Nothing unmanaged happening, there's no destructor in this class, so it all ends here.

            disposed = true;
        }
    }
}
