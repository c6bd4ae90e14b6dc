// Stand-in for the Workbooks API client library (Workbooks.API): only the members the connector
// calls. Each call is a real https request to the Workbooks service (https://secure.workbooks.com),
// signed with the API key of the login parameters; the JSON answer is read into
// dictionaries (Dictionary<string, object>) and arrays (object[]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace Workbooks.API
{
    public class WorkbooksApi
    {
        private const string Service = "https://secure.workbooks.com";
        private static readonly HttpClient Http = new HttpClient();
        private readonly Dictionary<string, object> _login;

        public WorkbooksApi(Dictionary<string, object> loginParameters)
        {
            _login = loginParameters ?? new Dictionary<string, object>();
        }

        /// <summary>Reads records of an endpoint (e.g. crm/organisations) with the given filter, paging and column parameters.</summary>
        public WorkbooksApiResponse get(string endpoint, Dictionary<string, object> parameters, Dictionary<string, string> headers = null)
        {
            return Send(HttpMethod.Get, endpoint, parameters, null, headers);
        }

        /// <summary>Creates or updates the objects in one request; each object's "method" (CREATE or UPDATE) says which.</summary>
        public WorkbooksApiResponse batch(string endpoint, ref List<Dictionary<string, object>> objects)
        {
            var body = new JavaScriptSerializer().Serialize(new Dictionary<string, object> { { "objects", objects } });
            return Send(HttpMethod.Post, endpoint, new Dictionary<string, object>(), body, null);
        }

        private WorkbooksApiResponse Send(HttpMethod method, string endpoint, Dictionary<string, object> parameters, string body, Dictionary<string, string> headers)
        {
            var query = new List<string>();
            var all = new Dictionary<string, object>();
            foreach (var key in new[] { "api_key", "_json_output_datetime_format" })
            {
                if (_login.ContainsKey(key)) all[key] = _login[key];
            }
            foreach (var p in parameters ?? new Dictionary<string, object>()) all[p.Key] = p.Value;
            foreach (var p in all)
            {
                // An array value is sent as the same name repeated, e.g. _ff[]=name&_ff[]=town.
                var values = p.Value is string || !(p.Value is IEnumerable) ? new[] { p.Value } : ((IEnumerable)p.Value).Cast<object>().ToArray();
                query.AddRange(values.Select(v => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode($"{v}")));
            }
            var request = new HttpRequestMessage(method, $"{Service}/{endpoint.Trim('/')}.api?{string.Join("&", query)}");
            if (_login.TryGetValue("user_agent", out var agent) && agent != null) request.Headers.TryAddWithoutValidation("User-Agent", agent.ToString());
            foreach (var h in headers ?? new Dictionary<string, string>()) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");

            HttpResponseMessage response;
            try
            {
                response = Http.SendAsync(request).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new WorkbooksApiException($"The request to {endpoint} could not be sent: {ex.GetBaseException().Message}", ex);
            }
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
                throw new WorkbooksApiException($"Workbooks answered {(int)response.StatusCode} ({response.ReasonPhrase}) to {endpoint}: {text}");
            }
            var decoded = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.DeserializeObject(text) as Dictionary<string, object>;
            if (decoded == null)
            {
                throw new WorkbooksApiException($"Workbooks answered {endpoint} with no JSON object.");
            }
            return new WorkbooksApiResponse(decoded);
        }
    }

    public class WorkbooksApiResponse
    {
        private readonly Dictionary<string, object> _body;

        internal WorkbooksApiResponse(Dictionary<string, object> body)
        {
            _body = body;
        }

        /// <summary>The whole answer; the outcome and records are under "response".</summary>
        public Dictionary<string, object> getResponse() => _body;

        /// <summary>The records of the answer (response.data), none when it holds none.</summary>
        public object[] getData()
        {
            return _body.TryGetValue("response", out var r) && r is Dictionary<string, object> response
                && response.TryGetValue("data", out var d) && d is object[] data ? data : new object[0];
        }
    }

    public class WorkbooksApiException : Exception
    {
        public WorkbooksApiException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
