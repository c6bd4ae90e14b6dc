using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Model;

namespace Quaberia.Ecommerce.SparkLayer.Api
{
    /// <summary>
    /// Sends one JSON request to the API and reads its JSON answer. An error answer becomes an
    /// exception with the message of its error response; a refused token (401) becomes a
    /// ConnectionException when a connection is given.
    /// </summary>
    internal static class ApiRequest
    {
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public static T Send<T>(string method, string url, string siteId, string accessToken, object body, Connection connection)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            request.Headers["Site-Id"] = siteId;

            if (!String.IsNullOrEmpty(accessToken))
            {
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            }

            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, SerializerSettings));
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var text = Read(response);
                    return String.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (response)
                {
                    var text = Read(response);
                    ErrorResponse error = null;

                    try
                    {
                        error = JsonConvert.DeserializeObject<ErrorResponse>(text);
                    }
                    catch (JsonException)
                    {
                    }

                    var message = !String.IsNullOrEmpty(error?.Detail)
                        ? error.ToString()
                        : String.Format("{0} {1} ({2}): {3}", method, url, (int)response.StatusCode, text);

                    if (response.StatusCode == HttpStatusCode.Unauthorized && connection != null)
                    {
                        throw new ConnectionException(message, connection);
                    }

                    throw new Exception(message);
                }
            }
        }

        private static string Read(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
