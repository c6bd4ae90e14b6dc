using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Interfaces;
using WeltaFen.SageOne.Api.Objects;

namespace WeltaFen.SageOne.Api
{
    /// <summary>
    /// Calls the accounting API for the connection's business with its access token. A reply
    /// with an HTTP error is thrown as a SageOneException carrying the service's errors.
    /// </summary>
    public class SageOneApiClient
    {
        private readonly SageOneConnection _connection;
        private readonly IConnectionService _connectionService;

        public SageOneApiClient(SageOneConnection connection, IConnectionService connectionService)
        {
            _connection = connection;
            _connectionService = connectionService;
        }

        /// <summary>
        /// Reads a resource; page is the index of the page, from 0 for the first.
        /// </summary>
        public T Get<T>(string resource, NameValueCollection parameters, int page = 0)
        {
            return JsonConvert.DeserializeObject<T>(Get(resource, parameters, page));
        }

        public string Get(string resource, NameValueCollection parameters, int page = 0)
        {
            var query = new NameValueCollection();
            if (parameters != null) query.Add(parameters);
            query["page"] = (page + 1).ToString();
            return Send("GET", resource + "?" + String.Join("&", query.AllKeys.Select(k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(query[k]))), null);
        }

        /// <summary>
        /// Reads every page of a list.
        /// </summary>
        public List<T> GetAll<T>(string resource, NameValueCollection parameters)
        {
            var query = new NameValueCollection();
            if (parameters != null) query.Add(parameters);
            if (query["items_per_page"] == null) query["items_per_page"] = "200";

            var all = new List<T>();
            ListResponse<T> response;
            var page = 0;
            do
            {
                response = Get<ListResponse<T>>(resource, query, page++);
                all.AddRange(response.items);
            }
            while (response.items.Count > 0 && all.Count < response.total.GetValueOrDefault());
            return all;
        }

        public S Post<S>(string resource, S record) where S : BaseSageOneObject
        {
            return JsonConvert.DeserializeObject<S>(Send("POST", resource, Body(record)));
        }

        public S Put<S>(string path, S record) where S : BaseSageOneObject
        {
            return JsonConvert.DeserializeObject<S>(Send("PUT", path, Body(record)));
        }

        /// <summary>
        /// The record under its type's name, e.g. {"contact_person": {...}}, without empty values.
        /// </summary>
        private static string Body(BaseSageOneObject record)
        {
            var name = Regex.Replace(record.GetType().Name, "(?<=[a-z])([A-Z])", "_$1").ToLowerInvariant();
            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DateFormatString = "yyyy-MM-ddTHH:mm:ssK" };
            return new JObject { [name] = JToken.Parse(JsonConvert.SerializeObject(record, settings)) }.ToString(Formatting.None);
        }

        private string Send(string method, string path, string body)
        {
            // A token that expired during a long run is refreshed (and saved) first.
            _connection.CheckAccessToken(_connectionService);

            var request = (HttpWebRequest)WebRequest.Create(Consts.Api.BaseUrl + "/" + path);
            request.Method = method;
            request.Accept = "application/json";
            request.Headers["Authorization"] = "Bearer " + _connection.AccessTokenResponse.access_token;
            if (!String.IsNullOrEmpty(_connection.BusinessId)) request.Headers["X-Business"] = _connection.BusinessId;
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json";
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }

            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream())) return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                String text;
                using (var reader = new StreamReader(response.GetResponseStream())) text = reader.ReadToEnd();
                List<SageOneErrorResponse> errors = null;
                try { errors = JsonConvert.DeserializeObject<List<SageOneErrorResponse>>(text); } catch (JsonException) { }
                throw new SageOneException(errors ?? new List<SageOneErrorResponse> { new SageOneErrorResponse { message = $"{(int)response.StatusCode} {response.StatusDescription} {text}".Trim() } }, response.StatusCode);
            }
        }
    }
}
